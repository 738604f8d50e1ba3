// Stand-in for UnityEngine.UI's graphics (Graphic, Text, Image), Canvas, CanvasGroup: data only; VerticalLayoutGroup stacks its children.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>
        /// Does nothing, while Unity resizes the graphic to its sprite's own size.
        /// </summary>
        public void SetNativeSize() { }
    }

    [RequireComponent(typeof(RectTransform))]
    public class VerticalLayoutGroup : UIBehaviour
    {
        /// <summary>
        /// Only spacing is used; Unity's padding, child alignment and child size control have no
        /// counterpart here.
        /// </summary>
        public float spacing;

        // Stacks the active children from the top edge down and fits its own height to them.
        void LateUpdate()
        {
            var rows = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OfType<RectTransform>().ToList();
            float height = Mathf.Max(0f, rows.Sum(r => r.sizeDelta.y * r.localScale.y + spacing) - spacing);
            var self = (RectTransform)transform;
            self.sizeDelta = new Vector2(self.sizeDelta.x, height);
            float y = (1f - self.pivot.y) * height;
            foreach (var r in rows)
            {
                float h = r.sizeDelta.y * r.localScale.y;
                r.localPosition = new Vector3(r.localPosition.x, y - (1f - r.pivot.y) * h, r.localPosition.z);
                y -= h + spacing;
            }
        }
    }
}
