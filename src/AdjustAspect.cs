using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the camera viewport follows inspector edits and the Game view size
/// without entering Play mode.
/// </summary>
[ExecuteInEditMode]
public class AdjustAspect : MonoBehaviour
{
    private Vector2 oldScreenSize;
    public Camera target;
    public float width = 9f;
    public float height = 16f;
    public const float Width = 9f;
    public const float Height = 16f;

    public AdjustAspect()
    {
    }

    /// <summary>
    /// OnEnable and OnValidate both reapply the fit. OnValidate fires on inspector changes, so
    /// editing width or height takes effect at once.
    /// </summary>
    private void OnEnable()
    {
        this.Reset();
    }

    private void OnValidate()
    {
        this.Reset();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Unity also calls this as the inspector Reset hook. When no target is assigned it falls back
    /// to a Camera on the same GameObject.
    /// </summary>
    public void Reset()
    {
        if (this.target == null)
        {
            this.target = base.gameObject.GetComponent<Camera>();
        }
        AdjustAspect.Adjust(this.target, this.width, this.height);
    }

    /// <summary>
    /// Sets camera.rect to the largest centred viewport with the width:height ratio. The z
    /// components hold short side over long side, so shapes are compared regardless of orientation.
    /// With 9:16, a 1080x2400 screen gives (0, 0.1, 1, 0.8), with bands top and bottom. A 1536x2048
    /// screen gives (0.125, 0, 0.75, 1), with bands left and right. A 1080x1920 screen is filled.
    /// </summary>
    public static void Adjust(Camera camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Vector3 zero = Vector3.zero;
        if (width > height)
        {
            zero.Set(width, height, height / width);
        }
        else
        {
            zero.Set(width, height, width / height);
        }
        Vector3 vector3 = Vector3.zero;
        if ((float)Screen.width > (float)Screen.height)
        {
            vector3.Set((float)Screen.width, (float)Screen.height, (float)Screen.height / (float)Screen.width);
        }
        else
        {
            vector3.Set((float)Screen.width, (float)Screen.height, (float)Screen.width / (float)Screen.height);
        }
        Vector2 vector2 = Vector2.zero;
        // The screen is more elongated than the target, so its long side is trimmed.
        if (zero.z > vector3.z)
        {
            if (vector3.x > vector3.y)
            {
                vector2.Set(vector3.y / zero.y * zero.x / vector3.x, 1f);
            }
            else
            {
                vector2.Set(1f, vector3.x / zero.x * zero.y / vector3.y);
            }
        }
        else if (zero.x > zero.y)
        {
            // The screen is no more elongated than the target, so the axis that shrinks follows
            // the target's orientation.
            vector2.Set(1f, vector3.x / zero.x * zero.y / vector3.y);
        }
        else if (zero.x < zero.y)
        {
            vector2.Set(vector3.y / zero.y * zero.x / vector3.x, 1f);
        }
        camera.rect = new Rect((1f - vector2.x) * 0.5f, (1f - vector2.y) * 0.5f, vector2.x, vector2.y);
    }

    public static void Adjust(Camera camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        AdjustAspect.Adjust(camera, 9f, 16f);
    }

    public static void Adjust(GameObject camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Camera component = camera.GetComponent<Camera>();
        if (component == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        // Passes the GameObject to the four-argument GameObject overload, so the Camera lookup
        // runs a second time there.
        AdjustAspect.Adjust(camera, 9f, 16f);
    }

    public static void Adjust(GameObject camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Camera component = camera.GetComponent<Camera>();
        if (component == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        AdjustAspect.Adjust(component, width, height);
    }
}
