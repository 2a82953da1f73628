// Stands in for UnityEngine.Input, fed by the start (host) and the EventSystems stand-in:
// PressKey/ReleaseKey for keys, SetTouch for the single touch 0; flags are cleared at the end of each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int fingerId { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch? touch;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// At most one touch is ever reported, and its fingerId stays 0, whereas Unity reports
        /// every finger currently on the screen.
        /// </summary>
        public static int touchCount => touch.HasValue ? 1 : 0;
        /// <summary>
        /// This moves only through SetTouch, while Unity's mousePosition follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return touch.Value;
        }

        // Feeding (not Unity API): the next frame sees the key down / up, or the touch in this phase.
        public static void PressKey(KeyCode k) { held.Add(k); down.Add(k); }
        public static void ReleaseKey(KeyCode k) { held.Remove(k); up.Add(k); }
        public static void SetTouch(TouchPhase phase, Vector2 screenPos)
        {
            touch = new Touch { phase = phase, position = screenPos };
            mousePosition = screenPos;
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            if (!touch.HasValue) return;
            TouchPhase p = touch.Value.phase;
            if (p == TouchPhase.Ended || p == TouchPhase.Canceled) touch = null;
            else if (p != TouchPhase.Stationary) touch = new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); touch = null; mousePosition = Vector3.zero;
        }
    }
}
