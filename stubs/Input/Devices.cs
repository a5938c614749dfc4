// Stand-in for UnityEngine.InputSystem's devices (InputDevice, Keyboard, Pointer, Mouse, Touchscreen): controls whose values the host sets.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public class InputDevice : InputControl
    {
        internal List<InputControl> m_AllControls = new List<InputControl>();

        internal override void Latch()
        {
            foreach (var control in m_AllControls)
                control.Latch();
        }

        internal override void ResetHostValue()
        {
            foreach (var control in m_AllControls)
                control.ResetHostValue();
        }

        internal void SetupDevice(string layoutName)
        {
            Setup(layoutName, layoutName, layoutName, null, this);
        }

        internal TControl AddControl<TControl>(string controlName, string display, string layoutName)
            where TControl : InputControl, new()
        {
            var control = new TControl();
            control.Setup(controlName, display, layoutName, this, this);
            if (control is Vector2Control vector)
                vector.CreateAxes();
            return control;
        }
    }

    public class Keyboard : InputDevice
    {
        internal static Keyboard s_Current;

        // Control name and display name of each key.
        static readonly string[,] s_KeyTable =
        {
            { "space", "Space" },
            { "enter", "Enter" },
            { "tab", "Tab" },
            { "backquote", "`" },
            { "quote", "'" },
            { "semicolon", ";" },
            { "comma", "," },
            { "period", "." },
            { "slash", "/" },
            { "backslash", "\\" },
            { "leftBracket", "[" },
            { "rightBracket", "]" },
            { "minus", "-" },
            { "equals", "=" },
            { "a", "A" },
            { "b", "B" },
            { "c", "C" },
            { "d", "D" },
            { "e", "E" },
            { "f", "F" },
            { "g", "G" },
            { "h", "H" },
            { "i", "I" },
            { "j", "J" },
            { "k", "K" },
            { "l", "L" },
            { "m", "M" },
            { "n", "N" },
            { "o", "O" },
            { "p", "P" },
            { "q", "Q" },
            { "r", "R" },
            { "s", "S" },
            { "t", "T" },
            { "u", "U" },
            { "v", "V" },
            { "w", "W" },
            { "x", "X" },
            { "y", "Y" },
            { "z", "Z" },
            { "1", "1" },
            { "2", "2" },
            { "3", "3" },
            { "4", "4" },
            { "5", "5" },
            { "6", "6" },
            { "7", "7" },
            { "8", "8" },
            { "9", "9" },
            { "0", "0" },
            { "leftShift", "Left Shift" },
            { "rightShift", "Right Shift" },
            { "leftAlt", "Left Alt" },
            { "rightAlt", "Right Alt" },
            { "leftCtrl", "Left Control" },
            { "rightCtrl", "Right Control" },
            { "leftMeta", "Left Meta" },
            { "rightMeta", "Right Meta" },
            { "contextMenu", "Context Menu" },
            { "escape", "Escape" },
            { "leftArrow", "Left Arrow" },
            { "rightArrow", "Right Arrow" },
            { "upArrow", "Up Arrow" },
            { "downArrow", "Down Arrow" },
            { "backspace", "Backspace" },
            { "pageDown", "Page Down" },
            { "pageUp", "Page Up" },
            { "home", "Home" },
            { "end", "End" },
            { "insert", "Insert" },
            { "delete", "Delete" },
            { "capsLock", "Caps Lock" },
            { "numLock", "Num Lock" },
            { "printScreen", "Print Screen" },
            { "scrollLock", "Scroll Lock" },
            { "pause", "Pause" },
            { "numpadEnter", "Numpad Enter" },
            { "numpadDivide", "Numpad Divide" },
            { "numpadMultiply", "Numpad Multiply" },
            { "numpadPlus", "Numpad Plus" },
            { "numpadMinus", "Numpad Minus" },
            { "numpadPeriod", "Numpad Period" },
            { "numpadEquals", "Numpad Equals" },
            { "numpad0", "Numpad 0" },
            { "numpad1", "Numpad 1" },
            { "numpad2", "Numpad 2" },
            { "numpad3", "Numpad 3" },
            { "numpad4", "Numpad 4" },
            { "numpad5", "Numpad 5" },
            { "numpad6", "Numpad 6" },
            { "numpad7", "Numpad 7" },
            { "numpad8", "Numpad 8" },
            { "numpad9", "Numpad 9" },
            { "f1", "F1" },
            { "f2", "F2" },
            { "f3", "F3" },
            { "f4", "F4" },
            { "f5", "F5" },
            { "f6", "F6" },
            { "f7", "F7" },
            { "f8", "F8" },
            { "f9", "F9" },
            { "f10", "F10" },
            { "f11", "F11" },
            { "f12", "F12" },
            { "OEM1", "OEM1" },
            { "OEM2", "OEM2" },
            { "OEM3", "OEM3" },
            { "OEM4", "OEM4" },
            { "OEM5", "OEM5" },
        };

        public static Keyboard current
        {
            get { InputSystem.EnsureInitialized(); return s_Current; }
        }

        /// <summary>
        /// In this stub the constructor builds every key control from the table. In Unity a device
        /// gets its controls from its layout when the input system adds it.
        /// </summary>
        public Keyboard()
        {
            SetupDevice("Keyboard");
            for (int i = 0; i < s_KeyTable.GetLength(0); i++)
                AddControl<KeyControl>(s_KeyTable[i, 0], s_KeyTable[i, 1], "Key");
        }

        KeyControl Key(string keyName) { return (KeyControl)FindChild(keyName); }

        public KeyControl aKey { get { return Key("a"); } }
        public KeyControl dKey { get { return Key("d"); } }
        public KeyControl sKey { get { return Key("s"); } }
        public KeyControl wKey { get { return Key("w"); } }
        public KeyControl leftShiftKey { get { return Key("leftShift"); } }
        public KeyControl backspaceKey { get { return Key("backspace"); } }
        public KeyControl deleteKey { get { return Key("delete"); } }
        public KeyControl leftCommandKey { get { return Key("leftMeta"); } }
    }

    public class Pointer : InputDevice
    {
        public Vector2Control position { get; protected set; }
        public Vector2Control delta { get; protected set; }
    }

    public class Mouse : Pointer
    {
        internal static Mouse s_CurrentMouse;

        public static Mouse current
        {
            get { InputSystem.EnsureInitialized(); return s_CurrentMouse; }
        }

        /// <summary>
        /// Unity's Mouse also has back and forward buttons, but this stub adds only left, right and
        /// middle.
        /// </summary>
        public Vector2Control scroll { get; private set; }
        public ButtonControl leftButton { get; private set; }
        public ButtonControl rightButton { get; private set; }
        public ButtonControl middleButton { get; private set; }

        public Mouse()
        {
            SetupDevice("Mouse");
            position = AddControl<Vector2Control>("position", "Position", "Vector2");
            delta = AddControl<Vector2Control>("delta", "Delta", "Vector2");
            scroll = AddControl<Vector2Control>("scroll", "Scroll", "Vector2");
            leftButton = AddControl<ButtonControl>("leftButton", "Left Button", "Button");
            leftButton.m_ShortDisplayName = "LMB";
            rightButton = AddControl<ButtonControl>("rightButton", "Right Button", "Button");
            rightButton.m_ShortDisplayName = "RMB";
            middleButton = AddControl<ButtonControl>("middleButton", "Middle Button", "Button");
            middleButton.m_ShortDisplayName = "MMB";
        }

        public ButtonControl GetButton(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left: return leftButton;
                case MouseButton.Right: return rightButton;
                case MouseButton.Middle: return middleButton;
            }
            throw new ArgumentOutOfRangeException(nameof(button));
        }

        /// <summary>Stand-in (host): the pointer position in screen pixels from the next frame on.</summary>
        public void SetPosition(Vector2 value) { position.SetValue(value); }

        /// <summary>Stand-in (host): the mouse movement of each frame; holds until changed (set zero to stop).</summary>
        public void SetDelta(Vector2 value) { delta.SetValue(value); }

        /// <summary>Stand-in (host): holds (true) or releases (false) a mouse button from the next frame on.</summary>
        public void SetButton(MouseButton button, bool down) { GetButton(button).SetPressed(down); }
    }

    /// <summary>The stand-in adds no touchscreen (the game reads touches only on iPhone): current is null.</summary>
    public class Touchscreen : Pointer
    {
        public static Touchscreen current { get { return null; } }

        public ReadOnlyArray<TouchControl> touches { get { return new ReadOnlyArray<TouchControl>(null); } }
    }
}

namespace UnityEngine.InputSystem.HID
{
    /// <summary>Placeholder: no HID devices in the stand-in.</summary>
    public class HID : InputDevice
    {
    }
}
