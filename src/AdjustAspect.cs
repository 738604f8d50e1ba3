/*
 * Letterboxes or pillarboxes a camera so that a fixed target aspect, 9:16 by default, fits
 * centered inside the current screen. The instance recomputes on enable and on inspector changes,
 * in edit mode too. The static Adjust overloads let other code apply the same fit to any camera or
 * GameObject.
 */
using UnityEngine;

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

    public void Reset()
    {
        if (this.target == null)
        {
            this.target = base.gameObject.GetComponent<Camera>();
        }
        AdjustAspect.Adjust(this.target, this.width, this.height);
    }

    public static void Adjust(Camera camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        // For each aspect, z holds the short side divided by the long side, so portrait and
        // landscape sizes compare on one scale.
        Vector3 targetAspect = Vector3.zero;
        if (width > height)
        {
            targetAspect.Set(width, height, height / width);
        }
        else
        {
            targetAspect.Set(width, height, width / height);
        }
        Vector3 screenAspect = Vector3.zero;
        if ((float)Screen.width > (float)Screen.height)
        {
            screenAspect.Set((float)Screen.width, (float)Screen.height, (float)Screen.height / (float)Screen.width);
        }
        else
        {
            screenAspect.Set((float)Screen.width, (float)Screen.height, (float)Screen.width / (float)Screen.height);
        }
        Vector2 viewportSize = Vector2.zero;
        // For 9 by 16 on a 1080 by 2340 portrait screen, the target z of 0.5625 is larger than the
        // screen z of about 0.4615. Height then becomes 1080/9*16/2340, about 0.82, which leaves
        // bars at the top and bottom. On a 1920 by 1080 landscape screen the z values tie, and the
        // later branch gives a width of 1080/16*9/1920, about 0.32, with bars at the sides.
        if (targetAspect.z > screenAspect.z)
        {
            if (screenAspect.x > screenAspect.y)
            {
                viewportSize.Set(screenAspect.y / targetAspect.y * targetAspect.x / screenAspect.x, 1f);
            }
            else
            {
                viewportSize.Set(1f, screenAspect.x / targetAspect.x * targetAspect.y / screenAspect.y);
            }
        }
        else if (targetAspect.x > targetAspect.y)
        {
            viewportSize.Set(1f, screenAspect.x / targetAspect.x * targetAspect.y / screenAspect.y);
        }
        else if (targetAspect.x < targetAspect.y)
        {
            viewportSize.Set(screenAspect.y / targetAspect.y * targetAspect.x / screenAspect.x, 1f);
        }
        // Centers the viewport by splitting the unused space equally between both sides.
        camera.rect = new Rect((1f - viewportSize.x) * 0.5f, (1f - viewportSize.y) * 0.5f, viewportSize.x, viewportSize.y);
    }

    public static void Adjust(Camera camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        AdjustAspect.Adjust(camera, Width, Height);
    }

    public static void Adjust(GameObject camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Camera cameraComponent = camera.GetComponent<Camera>();
        if (cameraComponent == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        // Passes the GameObject on, so the GameObject overload that takes width and height repeats
        // these checks before fitting the camera.
        AdjustAspect.Adjust(camera, Width, Height);
    }

    public static void Adjust(GameObject camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Camera cameraComponent = camera.GetComponent<Camera>();
        if (cameraComponent == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        AdjustAspect.Adjust(cameraComponent, width, height);
    }
}
