// Stand-in for the Input System's devices: Mouse.current and Keyboard.current, whose state the host
// sets between frames.
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class InputDevice
    {
    }

    public class Mouse : InputDevice
    {
        /// <summary>
        /// Always the same instance here, never null; in the Input System, Mouse.current is null
        /// when no mouse is present.
        /// </summary>
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();

        internal void EndFrame() => leftButton.EndFrame();
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; } = new Keyboard();
        readonly Dictionary<string, ButtonControl> keys = new Dictionary<string, ButtonControl>();

        // The key of that name, such as "p", "equals" or "numpad1".
        public ButtonControl this[string keyName]
        {
            get
            {
                // An unknown name quietly creates a fresh control here, unlike the Input System's
                // string indexer, which throws KeyNotFoundException.
                if (!keys.TryGetValue(keyName, out ButtonControl key)) keys[keyName] = key = new ButtonControl();
                return key;
            }
        }

        public ButtonControl pKey => this["p"];
        public ButtonControl oKey => this["o"];
        public ButtonControl mKey => this["m"];
        public ButtonControl equalsKey => this["equals"];
        public ButtonControl minusKey => this["minus"];
        public ButtonControl digit0Key => this["digit0"];
        public ButtonControl digit5Key => this["digit5"];
        public ButtonControl digit6Key => this["digit6"];
        public ButtonControl digit7Key => this["digit7"];
        public ButtonControl digit8Key => this["digit8"];
        public ButtonControl digit9Key => this["digit9"];
        public ButtonControl numpad1Key => this["numpad1"];
        public ButtonControl numpad2Key => this["numpad2"];
        public ButtonControl numpad3Key => this["numpad3"];
        public ButtonControl numpad4Key => this["numpad4"];
        public ButtonControl numpad5Key => this["numpad5"];
        public ButtonControl numpad6Key => this["numpad6"];
        public ButtonControl numpad7Key => this["numpad7"];
        public ButtonControl numpad8Key => this["numpad8"];
        public ButtonControl numpad9Key => this["numpad9"];
        public ButtonControl numpadMultiplyKey => this["numpadMultiply"];
        public ButtonControl numpadDivideKey => this["numpadDivide"];
        public ButtonControl leftCtrlKey => this["leftCtrl"];
        public ButtonControl leftAltKey => this["leftAlt"];

        internal void EndFrame()
        {
            foreach (ButtonControl key in keys.Values) key.EndFrame();
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        public bool isPressed { get; private set; }
        public bool wasPressedThisFrame { get; private set; }
        public bool wasReleasedThisFrame { get; private set; }

        public bool IsPressed() => isPressed;

        // Set by the host; the frame flags hold for the next frame.
        public void Press()
        {
            wasPressedThisFrame |= !isPressed;
            isPressed = true;
        }

        public void Release()
        {
            wasReleasedThisFrame |= isPressed;
            isPressed = false;
        }

        internal void EndFrame()
        {
            wasPressedThisFrame = false;
            wasReleasedThisFrame = false;
        }
    }

    public class Vector2Control
    {
        Vector2 value;

        public Vector2 ReadValue() => value;

        // Set by the host.
        public void Set(Vector2 newValue) => value = newValue;
    }
}
