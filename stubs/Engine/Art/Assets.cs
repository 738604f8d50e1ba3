// Stand-in for Unity's art assets (Sprite, Font, Material, AudioClip, RuntimeAnimatorController): blank named placeholders.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Font : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AudioClip : Object
    {
        public float length => 1f;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }
}
