// Stand-in for Unity's renderers (Renderer, SpriteRenderer, TrailRenderer) and Gizmos: nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material m_Material;
        bool ownCopy;

        public Material material
        {
            get
            {
                if (!ownCopy) m_Material = m_Material == null ? new Material() : new Material(m_Material);
                ownCopy = true;
                return m_Material;
            }
            set
            {
                m_Material = value;
                ownCopy = false;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer { }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// These draw nothing here; Unity draws them in the Scene view when called from
        /// OnDrawGizmos.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
