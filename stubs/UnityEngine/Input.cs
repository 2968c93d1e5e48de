// Stand-in for UnityEngine.Input (Unity engine) for the keys: the host presses a key with PressKey.
// The key is down (GetKey, GetKeyDown) during the next frame and released (GetKeyUp) in the frame
// after it, counted in Time.frameCount.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();

        static Input()
        {
            EngineLoop.Resetting += () => downFrames.Clear();
        }

        /// <summary>Stand-in addition for the host: a press and release of the key, down in the next
        /// frame and up in the one after.</summary>
        public static void PressKey(KeyCode key)
        {
            downFrames[key] = Time.frameCount + 1;
        }

        public static bool GetKey(KeyCode key) { return downFrames.TryGetValue(key, out int frame) && Time.frameCount == frame; }

        public static bool GetKeyDown(KeyCode key) { return downFrames.TryGetValue(key, out int frame) && Time.frameCount == frame; }

        public static bool GetKeyUp(KeyCode key) { return downFrames.TryGetValue(key, out int frame) && Time.frameCount == frame + 1; }
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
