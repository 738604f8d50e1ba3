// Stand-in for UnityEngine.UI's controls (Button, Toggle, Slider, Scrollbar, Dropdown, InputField, ScrollRect): values with events;
// a ScrollRect moves its content with its vertical scrollbar and with a finger dragged on it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public Image image;
    }

    /// <summary>
    /// Nothing here fires onClick on a pointer click, unlike Unity's Button, which handles clicks
    /// itself; only a direct Invoke fires it.
    /// </summary>
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        /// <summary>
        /// Setting the value raises no event, as there is no onValueChanged, which Unity's
        /// Scrollbar has.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        [SerializeField] int m_Value;

        public int value
        {
            get => m_Value;
            set
            {
                if (options.Count > 0) value = Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == value) return;
                m_Value = value;
                if (captionText != null && value >= 0 && value < options.Count) captionText.text = options[value].text;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// Nothing here raises onEndEdit, while Unity raises it when editing ends.
        /// </summary>
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        [SerializeField] string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public Scrollbar verticalScrollbar;
        public bool horizontal = true;
        public bool vertical = true;
        int dragFinger = -1;

        /// <summary>
        /// Does nothing, as this ScrollRect has no inertia to stop.
        /// </summary>
        public void StopMovement() { }

        // A finger that goes down on the scroll view (its rect in screen pixels, as on an overlay canvas) drags the content until it lifts.
        void Update()
        {
            if (content == null) return;
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && dragFinger < 0 && ((RectTransform)transform).rect.Contains(transform.InverseTransformPoint(touch.position))) dragFinger = touch.fingerId;
                if (touch.fingerId != dragFinger) continue;
                Vector3 delta = content.parent.InverseTransformDirection(touch.deltaPosition);
                content.localPosition += new Vector3(horizontal ? delta.x : 0f, vertical ? delta.y : 0f, 0f);
                if (touch.phase == TouchPhase.Ended) dragFinger = -1;
            }
        }

        // The content's top edge sits at the viewport's top at value 1 and its bottom edge at the viewport's bottom at 0;
        // while a finger drags the content, the scrollbar follows it.
        void LateUpdate()
        {
            if (!vertical || content == null || viewport == null || verticalScrollbar == null) return;
            float hidden = Mathf.Max(0f, content.sizeDelta.y - viewport.sizeDelta.y);
            float atTop = viewport.sizeDelta.y / 2f - (1f - content.pivot.y) * content.sizeDelta.y;
            if (dragFinger >= 0 && hidden > 0f) verticalScrollbar.value = 1f - (content.localPosition.y - atTop) / hidden;
            content.localPosition = new Vector3(content.localPosition.x, atTop + (1f - verticalScrollbar.value) * hidden, content.localPosition.z);
        }
    }
}
