// Stand-in for UnityEngine.Input: touches and keys that the host sets; finger 0 also drives mouse button 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> fingers = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => fingers.Count;
        public static Touch[] touches => fingers.ToArray();
        public static Touch GetTouch(int index) => fingers[index];

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static void SetTouches(params Vector2[] positions)
        {
            for (int i = 0; i < fingers.Count; i++)
            {
                Touch t = fingers[i];
                if (t.fingerId < positions.Length)
                {
                    Vector2 p = positions[t.fingerId];
                    t.deltaPosition = p - t.position;
                    t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                    t.position = p;
                }
                else
                {
                    t.deltaPosition = Vector2.zero;
                    t.phase = TouchPhase.Ended;
                }
                fingers[i] = t;
            }
            for (int id = 0; id < positions.Length; id++)
                if (!fingers.Any(t => t.fingerId == id))
                    fingers.Add(new Touch { fingerId = id, position = positions[id], phase = TouchPhase.Began });
            fingers.Sort((a, b) => a.fingerId.CompareTo(b.fingerId));
            bool down = positions.Length > 0;
            if (down) mousePosition = positions[0];
            mouseDown |= down && !mouseHeld;
            mouseUp |= !down && mouseHeld;
            mouseHeld = down;
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < fingers.Count; i++)
                fingers[i] = new Touch { fingerId = fingers[i].fingerId, position = fingers[i].position, phase = TouchPhase.Stationary };
            mouseDown = mouseUp = false;
            keysUp.Clear();
            keysUp.UnionWith(keysDown);
            keysDown.Clear();
        }
    }
}
