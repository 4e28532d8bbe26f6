using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Does Unity's player loop: steps frames at a fixed frame time and feeds the input a player
    /// gives. A key or a click is pressed on one frame and released on the next; a drag moves the
    /// pressed pointer on the next frame and releases it on the one after.
    /// </summary>
    public static class Player
    {
        public const float FrameTime = 0.02f;

        private static List<KeyCode> pressedKeys = new List<KeyCode>();
        private static bool mousePressed;
        private static Vector3? dragTo;

        /// <summary>
        /// Runs frames until the clock (unscaled) has advanced by the given seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - FrameTime / 2f; t += FrameTime)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            EngineLoop.Step(FrameTime);
            foreach (KeyCode key in pressedKeys)
            {
                Input.SetKey(key, false);
            }
            pressedKeys.Clear();
            if (dragTo.HasValue)
            {
                Input.SetMousePosition(dragTo.Value);
                dragTo = null;
            }
            else if (mousePressed)
            {
                Input.SetMouseButton(0, false);
                mousePressed = false;
            }
        }

        public static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            pressedKeys.Add(key);
        }

        /// <summary>
        /// A click at the screen point over the given world point.
        /// </summary>
        public static void Click(float x, float y)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)));
            Input.SetMouseButton(0, true);
            mousePressed = true;
        }

        /// <summary>
        /// A drag from the screen point over one world point to the one over the other.
        /// </summary>
        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Click(x1, y1);
            dragTo = Camera.main.WorldToScreenPoint(new Vector3(x2, y2, 0f));
        }

        /// <summary>
        /// Presses the shown button of that name; false when none is shown.
        /// </summary>
        public static bool Button(string name)
        {
            foreach (Button button in Object.FindObjectsOfType<Button>())
            {
                if (button.name == name && button.enabled)
                {
                    button.onClick.Invoke();
                    return true;
                }
            }
            return false;
        }
    }
}
