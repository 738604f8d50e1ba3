using UnityEngine;

/// <summary>
/// The match camera. After the opponent's hit it slides sideways and turns a little toward where
/// the ball will reach this side, and goes back after this side's hit or the point.
/// Moves in local space: x and the yaw only, around the pose the scene gives it.
/// </summary>
public class CameraMove : MonoBehaviour
{
    public static bool moveRotateCheck = true;
    public static bool movePositionCheck = true;

    public bool moveRotate = true;
    public bool movePosition = true;
    [SerializeField] private float positionRate = 0.5f;     // 到達位置に対して横に動く割合
    [SerializeField] private float rotateRate = 8f;         // 到達位置1mあたりの回転角
    [SerializeField] private float maxAngle = 10f;
    [SerializeField] private float followSpeed = 4f;
    [SerializeField] private float reachDepth = 1.5f;       // ボールを待つ位置の奥行き（|z|）

    private Camera mainCamera;
    private float homeX;
    private float homeAngle;
    private float facing = 1f;
    private float targetX;
    private float targetAngle;
    private float angle;

    public Camera GetMainCamera
    {
        get
        {
            if (mainCamera == null)
            {
                mainCamera = GetComponentInChildren<Camera>();
            }
            return mainCamera;
        }
    }

    private void Awake()
    {
        moveRotate = moveRotateCheck;
        movePosition = movePositionCheck;
        homeX = transform.localPosition.x;
        homeAngle = transform.localEulerAngles.y;
        facing = transform.forward.z < 0f ? -1f : 1f;
    }

    private void Update()
    {
        float rate = Mathf.Clamp01(Time.deltaTime * followSpeed);
        if (movePosition)
        {
            Vector3 position = transform.localPosition;
            position.x = Mathf.Lerp(position.x, homeX + targetX, rate);
            transform.localPosition = position;
        }
        if (moveRotate)
        {
            angle = Mathf.Lerp(angle, targetAngle, rate);
            Vector3 euler = transform.localEulerAngles;
            transform.localRotation = Quaternion.Euler(euler.x, homeAngle + angle, euler.z);
        }
    }

    /// <summary>
    /// The opponent hit the ball from hitPos and it moved by ballDir: follow where it will arrive.
    /// </summary>
    public void MoveCheck(Vector3 ballDir, Vector3 hitPos, Vector3 power, float angle, bool curve)
    {
        if (ballDir.z == 0f)
        {
            return;
        }
        float reachZ = -facing * reachDepth;
        float x = hitPos.x + ballDir.x * (reachZ - hitPos.z) / ballDir.z;
        x = Mathf.Clamp(x, -BallBase.TableHalfWidth * 2f, BallBase.TableHalfWidth * 2f);
        targetX = x * positionRate;
        targetAngle = Mathf.Clamp(x * rotateRate * facing, -maxAngle, maxAngle);
    }

    public void MoveReset(float x = 0f)
    {
        targetX = x * positionRate;
        targetAngle = 0f;
    }

    public void RotateReset()
    {
        targetAngle = 0f;
    }
}
