// Stand-in for Control Freak 2 (touch controls): CF2Input answers the game's axis and button
// reads from a state the host sets from the player's input (SetAxis, Press (a tap), Hold, Release).
// As in Unity, input that arrives now is seen by the next frame the loop steps: a change made
// while Time.frameCount is N belongs to frame N + 1. GetButtonDown is true during that one frame
// only; GetButton is true from then until Release (and during the press frame even when Release
// came before it). An axis keeps its value, clamped to [-1, 1], until set again. Unknown names
// answer 0 and false. Everything is cleared when EngineLoop resets.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        class ButtonState
        {
            public bool held;
            public int downFrame = -1;
        }

        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();

        static CF2Input()
        {
            EngineLoop.Resetting += Clear;
        }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        public static bool GetButton(string name)
        {
            ButtonState state;
            return buttons.TryGetValue(name, out state) && (state.held || state.downFrame == Time.frameCount);
        }

        public static bool GetButtonDown(string name)
        {
            ButtonState state;
            return buttons.TryGetValue(name, out state) && state.downFrame == Time.frameCount;
        }

        /// <summary>Host: sets a stick axis ("Horizontal", "Vertical").</summary>
        public static void SetAxis(string name, float value)
        {
            axes[name] = Mathf.Clamp(value, -1f, 1f);
        }

        /// <summary>Host: a tap: the button is down in the next frame only (GetButtonDown and
        /// GetButton true that frame).</summary>
        public static void Press(string name)
        {
            State(name).downFrame = Time.frameCount + 1;
        }

        /// <summary>Host: the button is held until Release; it goes down in the next frame only
        /// if it was not held already.</summary>
        public static void Hold(string name)
        {
            ButtonState state = State(name);
            if (state.held) return;
            state.held = true;
            state.downFrame = Time.frameCount + 1;
        }

        /// <summary>Host: the button is no longer held.</summary>
        public static void Release(string name)
        {
            State(name).held = false;
        }

        static ButtonState State(string name)
        {
            ButtonState state;
            if (!buttons.TryGetValue(name, out state))
            {
                state = new ButtonState();
                buttons[name] = state;
            }
            return state;
        }

        static void Clear()
        {
            axes.Clear();
            buttons.Clear();
        }
    }
}
