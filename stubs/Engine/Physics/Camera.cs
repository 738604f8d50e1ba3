// Stand-in for UnityEngine.Camera: a viewport and a perspective ray through a screen point.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;

        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float x = (position.x - rect.x * Screen.width) / w * 2f - 1f, y = (position.y - rect.y * Screen.height) / h * 2f - 1f;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x * tan * w / h, y * tan, 1f)));
        }
    }
}
