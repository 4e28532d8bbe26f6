// Stand-in for the Unity engine, which cannot be had here: keyboard and mouse state. SetKey,
// SetMouseButton, SetMousePosition and Scroll are the stand-in's own, for the host's input feed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static bool[] buttonHeld = new bool[3];
        private static bool[] buttonDown = new bool[3];
        private static bool[] buttonUp = new bool[3];

        public static Vector3 mousePosition { get; private set; }

        public static Vector2 mouseScrollDelta { get; private set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetMouseButton(int button) { return buttonHeld[button]; }

        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }

        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed)
            {
                held.Remove(key);
            }
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed != buttonHeld[button])
            {
                buttonHeld[button] = pressed;
                (pressed ? buttonDown : buttonUp)[button] = true;
            }
        }

        public static void SetMousePosition(Vector3 position)
        {
            mousePosition = position;
        }

        public static void Scroll(float delta)
        {
            mouseScrollDelta = new Vector2(0f, delta);
        }

        internal static void EndFrame()
        {
            down.Clear();
            buttonDown = new bool[3];
            buttonUp = new bool[3];
            mouseScrollDelta = Vector2.zero;
        }
    }
}
