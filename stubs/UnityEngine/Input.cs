// Stand-in for UnityEngine's Input and KeyCode (engine stand-in: the host sets keys and the pointer position).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        S = 115
    }

    public sealed class Input
    {
        // The frame (PlayerLoop's frame count) in which each key reads as down.
        static readonly Dictionary<KeyCode, int> s_KeyDownFrame = new Dictionary<KeyCode, int>();
        static Vector3 s_MousePosition;

        // The setter is a host hook: the pointer's screen position (pixels, origin bottom-left).
        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
            set { s_MousePosition = new Vector3(value.x, value.y, 0f); }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_KeyDownFrame.TryGetValue(key, out frame) && frame == PlayerLoop.s_FrameCount;
        }

        // Host hook: key is down for the next frame (EngineHost.Step) only.
        public static void SetKeyDown(KeyCode key)
        {
            s_KeyDownFrame[key] = PlayerLoop.s_FrameCount + 1;
        }

        // For EngineHost.Reset: forget keys and pointer.
        internal static void Clear()
        {
            s_KeyDownFrame.Clear();
            s_MousePosition = Vector3.zero;
        }
    }
}
