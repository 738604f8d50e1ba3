using UnityEngine;

/// <summary>
/// Holds the 3D racket preview of the menus and turns it slowly. The managers call
/// CheckModelMoveUpdate every frame and PosChenge when they show another racket.
/// </summary>
public class CheckModelMove : MonoBehaviour
{
    /// <summary>
    /// The parent RacketModelManager.RacketModelSet puts the model under.
    /// </summary>
    [SerializeField]
    private GameObject racketModelParent;

    /// <summary>
    /// Degrees a second.
    /// </summary>
    [SerializeField]
    private float rotateSpeed = 30f;

    private float angle;

    public GameObject GetRacketModelParent
    {
        get { return racketModelParent; }
    }

    public void CheckModelMoveUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        angle = Mathf.Repeat(angle + rotateSpeed * Time.deltaTime, 360f);
        racketModelParent.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
    }

    /// <summary>
    /// A newly shown model (body racketModelNumber) starts from the front; RacketModelSet has
    /// already placed it for its grip type.
    /// </summary>
    public void PosChenge(int racketModelNumber)
    {
        angle = 0f;
        racketModelParent.transform.localRotation = Quaternion.identity;
    }
}
