// Stand-in for UnityEngine.InputSystem's devices (InputDevice, Keyboard, Key, Pointer, Mouse, Touchscreen): controls whose values the host sets.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public class InputDevice : InputControl
    {
        internal static int s_NextDeviceId = 1;

        internal List<InputControl> m_AllControls = new List<InputControl>();
        // Extra names a path may use right below the device (e.g. "<Touchscreen>/position").
        internal Dictionary<string, InputControl> m_Shortcuts = new Dictionary<string, InputControl>(StringComparer.OrdinalIgnoreCase);
        internal string[] m_BaseLayouts = Array.Empty<string>();
        internal int m_DeviceId;
        internal bool m_Added;
        internal double m_LastUpdateTime;

        public InputDevice()
        {
            m_DeviceId = s_NextDeviceId++;
        }

        public int deviceId { get { return m_DeviceId; } }
        public bool added { get { return m_Added; } }
        public bool enabled { get { return m_Added; } }
        public double lastUpdateTime { get { return m_LastUpdateTime; } }
        public ReadOnlyArray<InputControl> allControls { get { return new ReadOnlyArray<InputControl>(m_AllControls.ToArray()); } }

        public override Type valueType { get { return typeof(byte[]); } }
        public override object ReadValueAsObject() { return null; }
        internal override object ReadPreviousValueAsObject() { return null; }
        internal override void SetHostValue(float value) { throw new InvalidOperationException("A device has no value of its own: set one of its controls"); }
        internal override void SetHostValue(Vector2 value) { throw new InvalidOperationException("A device has no value of its own: set one of its controls"); }

        /// <summary>This device and the layouts it is based on (e.g. Mouse, Pointer).</summary>
        internal bool HasLayout(string layoutName)
        {
            if (string.Equals(m_Layout, layoutName, StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (var baseLayout in m_BaseLayouts)
                if (string.Equals(baseLayout, layoutName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        internal override InputControl FindChild(string childName)
        {
            var child = base.FindChild(childName);
            if (child != null)
                return child;
            InputControl shortcut;
            return m_Shortcuts.TryGetValue(childName, out shortcut) ? shortcut : null;
        }

        public virtual void MakeCurrent() { }

        internal virtual void OnRemoved() { }

        internal override void Latch()
        {
            m_LastUpdateTime = Time.realtimeSinceStartup;
            foreach (var control in m_AllControls)
            {
                if (control is ButtonControl button && button.m_Source != null)
                    continue;
                control.Latch();
            }
            // Synthetic controls read the values just latched.
            foreach (var control in m_AllControls)
            {
                if (control is ButtonControl button && button.m_Source != null)
                    control.Latch();
            }
        }

        internal override void ResetHostValue()
        {
            foreach (var control in m_AllControls)
                control.ResetHostValue();
        }

        internal void SetupDevice(string layoutName, params string[] baseLayouts)
        {
            Setup(layoutName, layoutName, layoutName, null, this);
            m_BaseLayouts = baseLayouts ?? Array.Empty<string>();
        }

        internal TControl AddControl<TControl>(string controlName, string display, string layoutName, InputControl parentControl = null)
            where TControl : InputControl, new()
        {
            var control = new TControl();
            control.Setup(controlName, display, layoutName, parentControl ?? this, this);
            if (control is Vector2Control vector)
                vector.CreateAxes();
            if (control is TouchControl touch)
                touch.CreateChildren();
            return control;
        }
    }

    public enum Key
    {
        None = 0,
        Space = 1,
        Enter = 2,
        Tab = 3,
        Backquote = 4,
        Quote = 5,
        Semicolon = 6,
        Comma = 7,
        Period = 8,
        Slash = 9,
        Backslash = 10,
        LeftBracket = 11,
        RightBracket = 12,
        Minus = 13,
        Equals = 14,
        A = 15,
        B = 16,
        C = 17,
        D = 18,
        E = 19,
        F = 20,
        G = 21,
        H = 22,
        I = 23,
        J = 24,
        K = 25,
        L = 26,
        M = 27,
        N = 28,
        O = 29,
        P = 30,
        Q = 31,
        R = 32,
        S = 33,
        T = 34,
        U = 35,
        V = 36,
        W = 37,
        X = 38,
        Y = 39,
        Z = 40,
        Digit1 = 41,
        Digit2 = 42,
        Digit3 = 43,
        Digit4 = 44,
        Digit5 = 45,
        Digit6 = 46,
        Digit7 = 47,
        Digit8 = 48,
        Digit9 = 49,
        Digit0 = 50,
        LeftShift = 51,
        RightShift = 52,
        LeftAlt = 53,
        RightAlt = 54,
        AltGr = RightAlt,
        LeftCtrl = 55,
        RightCtrl = 56,
        LeftMeta = 57,
        LeftWindows = LeftMeta,
        LeftApple = LeftMeta,
        LeftCommand = LeftMeta,
        RightMeta = 58,
        RightWindows = RightMeta,
        RightApple = RightMeta,
        RightCommand = RightMeta,
        ContextMenu = 59,
        Escape = 60,
        LeftArrow = 61,
        RightArrow = 62,
        UpArrow = 63,
        DownArrow = 64,
        Backspace = 65,
        PageDown = 66,
        PageUp = 67,
        Home = 68,
        End = 69,
        Insert = 70,
        Delete = 71,
        CapsLock = 72,
        NumLock = 73,
        PrintScreen = 74,
        ScrollLock = 75,
        Pause = 76,
        NumpadEnter = 77,
        NumpadDivide = 78,
        NumpadMultiply = 79,
        NumpadPlus = 80,
        NumpadMinus = 81,
        NumpadPeriod = 82,
        NumpadEquals = 83,
        Numpad0 = 84,
        Numpad1 = 85,
        Numpad2 = 86,
        Numpad3 = 87,
        Numpad4 = 88,
        Numpad5 = 89,
        Numpad6 = 90,
        Numpad7 = 91,
        Numpad8 = 92,
        Numpad9 = 93,
        F1 = 94,
        F2 = 95,
        F3 = 96,
        F4 = 97,
        F5 = 98,
        F6 = 99,
        F7 = 100,
        F8 = 101,
        F9 = 102,
        F10 = 103,
        F11 = 104,
        F12 = 105,
        OEM1 = 106,
        OEM2 = 107,
        OEM3 = 108,
        OEM4 = 109,
        OEM5 = 110,
        IMESelected = 111,
    }

    public class Keyboard : InputDevice
    {
        internal static Keyboard s_Current;

        // Control name and display name of each key, in the order of the Key enum (Key.Space = 1).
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

        internal static readonly int KeyCount = s_KeyTable.GetLength(0);

        internal KeyControl[] m_Keys;

        public static Keyboard current
        {
            get { InputSystem.EnsureInitialized(); return s_Current; }
            private set { s_Current = value; }
        }

        public Keyboard()
        {
            SetupDevice("Keyboard");
            anyKey = AddControl<AnyKeyControl>("anyKey", "Any Key", "AnyKey");
            anyKey.m_Synthetic = true;
            m_Keys = new KeyControl[KeyCount];
            for (int i = 0; i < KeyCount; i++)
            {
                var key = AddControl<KeyControl>(s_KeyTable[i, 0], s_KeyTable[i, 1], "Key");
                key.m_KeyCode = (Key)(i + 1);
                m_Keys[i] = key;
            }
            this[Key.LeftMeta].m_Aliases = new[] { "leftWindows", "leftApple", "leftCommand" };
            this[Key.RightMeta].m_Aliases = new[] { "rightWindows", "rightApple", "rightCommand" };
            this[Key.RightAlt].m_Aliases = new[] { "AltGr" };
            shiftKey = AddSynthetic("shift", "Shift", Key.LeftShift, Key.RightShift);
            ctrlKey = AddSynthetic("ctrl", "Control", Key.LeftCtrl, Key.RightCtrl);
            altKey = AddSynthetic("alt", "Alt", Key.LeftAlt, Key.RightAlt);
            var keys = m_Keys;
            anyKey.m_Source = () =>
            {
                foreach (var k in keys)
                    if (k.m_Current >= 0.5f)
                        return 1f;
                return 0f;
            };
        }

        ButtonControl AddSynthetic(string controlName, string display, Key left, Key right)
        {
            var control = AddControl<ButtonControl>(controlName, display, "Button");
            control.m_Synthetic = true;
            var l = this[left];
            var r = this[right];
            control.m_Source = () => Math.Max(l.m_Current, r.m_Current);
            return control;
        }

        public KeyControl this[Key key]
        {
            get
            {
                int index = (int)key - 1;
                if (index < 0 || index >= m_Keys.Length)
                    throw new ArgumentOutOfRangeException(nameof(key));
                return m_Keys[index];
            }
        }

        public ReadOnlyArray<KeyControl> allKeys { get { return new ReadOnlyArray<KeyControl>(m_Keys); } }

        public AnyKeyControl anyKey { get; private set; }
        public ButtonControl shiftKey { get; private set; }
        public ButtonControl ctrlKey { get; private set; }
        public ButtonControl altKey { get; private set; }

        public KeyControl spaceKey { get { return this[Key.Space]; } }
        public KeyControl enterKey { get { return this[Key.Enter]; } }
        public KeyControl tabKey { get { return this[Key.Tab]; } }
        public KeyControl backquoteKey { get { return this[Key.Backquote]; } }
        public KeyControl quoteKey { get { return this[Key.Quote]; } }
        public KeyControl semicolonKey { get { return this[Key.Semicolon]; } }
        public KeyControl commaKey { get { return this[Key.Comma]; } }
        public KeyControl periodKey { get { return this[Key.Period]; } }
        public KeyControl slashKey { get { return this[Key.Slash]; } }
        public KeyControl backslashKey { get { return this[Key.Backslash]; } }
        public KeyControl leftBracketKey { get { return this[Key.LeftBracket]; } }
        public KeyControl rightBracketKey { get { return this[Key.RightBracket]; } }
        public KeyControl minusKey { get { return this[Key.Minus]; } }
        public KeyControl equalsKey { get { return this[Key.Equals]; } }
        public KeyControl aKey { get { return this[Key.A]; } }
        public KeyControl bKey { get { return this[Key.B]; } }
        public KeyControl cKey { get { return this[Key.C]; } }
        public KeyControl dKey { get { return this[Key.D]; } }
        public KeyControl eKey { get { return this[Key.E]; } }
        public KeyControl fKey { get { return this[Key.F]; } }
        public KeyControl gKey { get { return this[Key.G]; } }
        public KeyControl hKey { get { return this[Key.H]; } }
        public KeyControl iKey { get { return this[Key.I]; } }
        public KeyControl jKey { get { return this[Key.J]; } }
        public KeyControl kKey { get { return this[Key.K]; } }
        public KeyControl lKey { get { return this[Key.L]; } }
        public KeyControl mKey { get { return this[Key.M]; } }
        public KeyControl nKey { get { return this[Key.N]; } }
        public KeyControl oKey { get { return this[Key.O]; } }
        public KeyControl pKey { get { return this[Key.P]; } }
        public KeyControl qKey { get { return this[Key.Q]; } }
        public KeyControl rKey { get { return this[Key.R]; } }
        public KeyControl sKey { get { return this[Key.S]; } }
        public KeyControl tKey { get { return this[Key.T]; } }
        public KeyControl uKey { get { return this[Key.U]; } }
        public KeyControl vKey { get { return this[Key.V]; } }
        public KeyControl wKey { get { return this[Key.W]; } }
        public KeyControl xKey { get { return this[Key.X]; } }
        public KeyControl yKey { get { return this[Key.Y]; } }
        public KeyControl zKey { get { return this[Key.Z]; } }
        public KeyControl digit1Key { get { return this[Key.Digit1]; } }
        public KeyControl digit2Key { get { return this[Key.Digit2]; } }
        public KeyControl digit3Key { get { return this[Key.Digit3]; } }
        public KeyControl digit4Key { get { return this[Key.Digit4]; } }
        public KeyControl digit5Key { get { return this[Key.Digit5]; } }
        public KeyControl digit6Key { get { return this[Key.Digit6]; } }
        public KeyControl digit7Key { get { return this[Key.Digit7]; } }
        public KeyControl digit8Key { get { return this[Key.Digit8]; } }
        public KeyControl digit9Key { get { return this[Key.Digit9]; } }
        public KeyControl digit0Key { get { return this[Key.Digit0]; } }
        public KeyControl leftShiftKey { get { return this[Key.LeftShift]; } }
        public KeyControl rightShiftKey { get { return this[Key.RightShift]; } }
        public KeyControl leftAltKey { get { return this[Key.LeftAlt]; } }
        public KeyControl rightAltKey { get { return this[Key.RightAlt]; } }
        public KeyControl leftCtrlKey { get { return this[Key.LeftCtrl]; } }
        public KeyControl rightCtrlKey { get { return this[Key.RightCtrl]; } }
        public KeyControl leftMetaKey { get { return this[Key.LeftMeta]; } }
        public KeyControl rightMetaKey { get { return this[Key.RightMeta]; } }
        public KeyControl contextMenuKey { get { return this[Key.ContextMenu]; } }
        public KeyControl escapeKey { get { return this[Key.Escape]; } }
        public KeyControl leftArrowKey { get { return this[Key.LeftArrow]; } }
        public KeyControl rightArrowKey { get { return this[Key.RightArrow]; } }
        public KeyControl upArrowKey { get { return this[Key.UpArrow]; } }
        public KeyControl downArrowKey { get { return this[Key.DownArrow]; } }
        public KeyControl backspaceKey { get { return this[Key.Backspace]; } }
        public KeyControl pageDownKey { get { return this[Key.PageDown]; } }
        public KeyControl pageUpKey { get { return this[Key.PageUp]; } }
        public KeyControl homeKey { get { return this[Key.Home]; } }
        public KeyControl endKey { get { return this[Key.End]; } }
        public KeyControl insertKey { get { return this[Key.Insert]; } }
        public KeyControl deleteKey { get { return this[Key.Delete]; } }
        public KeyControl capsLockKey { get { return this[Key.CapsLock]; } }
        public KeyControl numLockKey { get { return this[Key.NumLock]; } }
        public KeyControl printScreenKey { get { return this[Key.PrintScreen]; } }
        public KeyControl scrollLockKey { get { return this[Key.ScrollLock]; } }
        public KeyControl pauseKey { get { return this[Key.Pause]; } }
        public KeyControl numpadEnterKey { get { return this[Key.NumpadEnter]; } }
        public KeyControl numpadDivideKey { get { return this[Key.NumpadDivide]; } }
        public KeyControl numpadMultiplyKey { get { return this[Key.NumpadMultiply]; } }
        public KeyControl numpadPlusKey { get { return this[Key.NumpadPlus]; } }
        public KeyControl numpadMinusKey { get { return this[Key.NumpadMinus]; } }
        public KeyControl numpadPeriodKey { get { return this[Key.NumpadPeriod]; } }
        public KeyControl numpadEqualsKey { get { return this[Key.NumpadEquals]; } }
        public KeyControl numpad0Key { get { return this[Key.Numpad0]; } }
        public KeyControl numpad1Key { get { return this[Key.Numpad1]; } }
        public KeyControl numpad2Key { get { return this[Key.Numpad2]; } }
        public KeyControl numpad3Key { get { return this[Key.Numpad3]; } }
        public KeyControl numpad4Key { get { return this[Key.Numpad4]; } }
        public KeyControl numpad5Key { get { return this[Key.Numpad5]; } }
        public KeyControl numpad6Key { get { return this[Key.Numpad6]; } }
        public KeyControl numpad7Key { get { return this[Key.Numpad7]; } }
        public KeyControl numpad8Key { get { return this[Key.Numpad8]; } }
        public KeyControl numpad9Key { get { return this[Key.Numpad9]; } }
        public KeyControl f1Key { get { return this[Key.F1]; } }
        public KeyControl f2Key { get { return this[Key.F2]; } }
        public KeyControl f3Key { get { return this[Key.F3]; } }
        public KeyControl f4Key { get { return this[Key.F4]; } }
        public KeyControl f5Key { get { return this[Key.F5]; } }
        public KeyControl f6Key { get { return this[Key.F6]; } }
        public KeyControl f7Key { get { return this[Key.F7]; } }
        public KeyControl f8Key { get { return this[Key.F8]; } }
        public KeyControl f9Key { get { return this[Key.F9]; } }
        public KeyControl f10Key { get { return this[Key.F10]; } }
        public KeyControl f11Key { get { return this[Key.F11]; } }
        public KeyControl f12Key { get { return this[Key.F12]; } }
        public KeyControl oem1Key { get { return this[Key.OEM1]; } }
        public KeyControl oem2Key { get { return this[Key.OEM2]; } }
        public KeyControl oem3Key { get { return this[Key.OEM3]; } }
        public KeyControl oem4Key { get { return this[Key.OEM4]; } }
        public KeyControl oem5Key { get { return this[Key.OEM5]; } }
        public KeyControl altGrKey { get { return this[Key.RightAlt]; } }
        public KeyControl leftWindowsKey { get { return this[Key.LeftMeta]; } }
        public KeyControl rightWindowsKey { get { return this[Key.RightMeta]; } }
        public KeyControl leftAppleKey { get { return this[Key.LeftMeta]; } }
        public KeyControl rightAppleKey { get { return this[Key.RightMeta]; } }
        public KeyControl leftCommandKey { get { return this[Key.LeftMeta]; } }
        public KeyControl rightCommandKey { get { return this[Key.RightMeta]; } }

        /// <summary>Stand-in (host): holds (true) or releases (false) a key from the next frame on.</summary>
        public void SetKey(Key key, bool down)
        {
            this[key].SetPressed(down);
        }

        /// <summary>Stand-in (host): releases every key.</summary>
        public void ReleaseAllKeys()
        {
            foreach (var key in m_Keys)
                key.SetValue(0f);
        }

        /// <summary>Finds a key by its control name or display name ("w", "space", "leftShift", "Left Shift", "1").</summary>
        public KeyControl FindKeyOnCurrentKeyboardLayout(string displayName)
        {
            foreach (var key in m_Keys)
                if (string.Equals(key.name, displayName, StringComparison.OrdinalIgnoreCase) || string.Equals(key.displayName, displayName, StringComparison.OrdinalIgnoreCase))
                    return key;
            return FindChild(displayName) as KeyControl;
        }

        public override void MakeCurrent() { s_Current = this; }

        internal override void OnRemoved()
        {
            if (s_Current == this)
                s_Current = null;
        }
    }

    public class Pointer : InputDevice
    {
        internal static Pointer s_Current;

        public static Pointer current
        {
            get { InputSystem.EnsureInitialized(); return s_Current; }
            private set { s_Current = value; }
        }

        public Vector2Control position { get; protected set; }
        public Vector2Control delta { get; protected set; }
        public ButtonControl press { get; protected set; }

        public override void MakeCurrent() { s_Current = this; }

        internal override void OnRemoved()
        {
            if (s_Current == this)
                s_Current = null;
        }
    }

    public class Mouse : Pointer
    {
        internal static Mouse s_CurrentMouse;

        public static new Mouse current
        {
            get { InputSystem.EnsureInitialized(); return s_CurrentMouse; }
            private set { s_CurrentMouse = value; }
        }

        public Vector2Control scroll { get; private set; }
        public ButtonControl leftButton { get; private set; }
        public ButtonControl rightButton { get; private set; }
        public ButtonControl middleButton { get; private set; }
        public ButtonControl forwardButton { get; private set; }
        public ButtonControl backButton { get; private set; }

        public Mouse()
        {
            SetupDevice("Mouse", "Pointer");
            position = AddControl<Vector2Control>("position", "Position", "Vector2");
            delta = AddControl<Vector2Control>("delta", "Delta", "Vector2");
            scroll = AddControl<Vector2Control>("scroll", "Scroll", "Vector2");
            leftButton = AddControl<ButtonControl>("leftButton", "Left Button", "Button");
            leftButton.m_ShortDisplayName = "LMB";
            leftButton.m_Aliases = new[] { "press" };
            rightButton = AddControl<ButtonControl>("rightButton", "Right Button", "Button");
            rightButton.m_ShortDisplayName = "RMB";
            middleButton = AddControl<ButtonControl>("middleButton", "Middle Button", "Button");
            middleButton.m_ShortDisplayName = "MMB";
            forwardButton = AddControl<ButtonControl>("forwardButton", "Forward", "Button");
            backButton = AddControl<ButtonControl>("backButton", "Back", "Button");
            press = leftButton;
        }

        public ButtonControl GetButton(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left: return leftButton;
                case MouseButton.Right: return rightButton;
                case MouseButton.Middle: return middleButton;
                case MouseButton.Forward: return forwardButton;
                case MouseButton.Back: return backButton;
            }
            throw new ArgumentOutOfRangeException(nameof(button));
        }

        public void WarpCursorPosition(Vector2 position) { SetPosition(position); }

        /// <summary>Stand-in (host): the pointer position in screen pixels from the next frame on.</summary>
        public void SetPosition(Vector2 value) { position.SetValue(value); }

        /// <summary>Stand-in (host): the mouse movement of each frame; holds until changed (set zero to stop).</summary>
        public void SetDelta(Vector2 value) { delta.SetValue(value); }

        /// <summary>Stand-in (host): the scroll wheel value of each frame; holds until changed (set zero to stop).</summary>
        public void SetScroll(Vector2 value) { scroll.SetValue(value); }

        /// <summary>Stand-in (host): holds (true) or releases (false) a mouse button from the next frame on.</summary>
        public void SetButton(MouseButton button, bool down) { GetButton(button).SetPressed(down); }

        public override void MakeCurrent()
        {
            base.MakeCurrent();
            s_CurrentMouse = this;
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            if (s_CurrentMouse == this)
                s_CurrentMouse = null;
        }
    }

    public class Touchscreen : Pointer
    {
        internal static Touchscreen s_CurrentTouchscreen;
        internal TouchControl[] m_Touches;

        /// <summary>Null unless the host adds one with InputSystem.AddDevice&lt;Touchscreen&gt;().</summary>
        public static new Touchscreen current
        {
            get { InputSystem.EnsureInitialized(); return s_CurrentTouchscreen; }
            private set { s_CurrentTouchscreen = value; }
        }

        public TouchControl primaryTouch { get; private set; }

        /// <summary>As in Unity: always the fixed set of touch controls (10), pressed or not.</summary>
        public ReadOnlyArray<TouchControl> touches { get { return new ReadOnlyArray<TouchControl>(m_Touches); } }

        public Touchscreen()
        {
            SetupDevice("Touchscreen", "Pointer");
            m_Touches = new TouchControl[10];
            for (int i = 0; i < m_Touches.Length; i++)
            {
                m_Touches[i] = AddControl<TouchControl>("touch" + i, "Touch #" + i, "Touch");
                m_Touches[i].m_TouchId = i + 1;
            }
            primaryTouch = m_Touches[0];
            primaryTouch.m_Aliases = new[] { "primaryTouch" };
            position = primaryTouch.position;
            delta = primaryTouch.delta;
            press = primaryTouch.press;
            m_Shortcuts["position"] = position;
            m_Shortcuts["delta"] = delta;
            m_Shortcuts["press"] = press;
        }

        /// <summary>Stand-in (host): puts touch number index (0 = primary) at a screen position, pressed or lifted.</summary>
        public void SetTouch(int index, Vector2 position, bool pressed)
        {
            var touch = m_Touches[index];
            touch.delta.SetValue(pressed && touch.press.m_Host >= 0.5f ? position - touch.position.m_Host : Vector2.zero);
            touch.position.SetValue(position);
            touch.press.SetPressed(pressed);
        }

        public override void MakeCurrent()
        {
            base.MakeCurrent();
            s_CurrentTouchscreen = this;
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            if (s_CurrentTouchscreen == this)
                s_CurrentTouchscreen = null;
        }
    }
}

namespace UnityEngine.InputSystem.HID
{
    /// <summary>Placeholder: no HID devices in the stand-in.</summary>
    public class HID : InputDevice
    {
    }
}
