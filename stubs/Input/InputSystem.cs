// Stand-in for UnityEngine.InputSystem.InputSystem: the device list and the per-frame update that latches host-set values and runs the actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        internal static readonly List<InputDevice> s_Devices = new List<InputDevice>();
        internal static readonly List<InputAction> s_EnabledActions = new List<InputAction>();
        static bool s_Initialized;
        static readonly Dictionary<string, InputControl[]> s_ResolveCache = new Dictionary<string, InputControl[]>();

        /// <summary>The devices present: a Keyboard and a Mouse.</summary>
        internal static void EnsureInitialized()
        {
            if (s_Initialized)
                return;
            s_Initialized = true;
            Keyboard.s_Current = new Keyboard();
            Mouse.s_CurrentMouse = new Mouse();
            s_Devices.Add(Keyboard.s_Current);
            s_Devices.Add(Mouse.s_CurrentMouse);
        }

        /// <summary>
        /// One input frame (the frame loop calls it first): every device copies the values the
        /// host set into this frame's values, a pending interactive rebinding takes the control
        /// pressed, then every enabled action recomputes its value and fires its callbacks
        /// (the ActionEvents of PlayerInputs).
        /// </summary>
        public static void Update()
        {
            EnsureInitialized();
            foreach (var device in s_Devices.ToArray())
                device.Latch();
            InputActionRebindingExtensions.ProcessPending();
            foreach (var action in s_EnabledActions.ToArray())
            {
                if (action.m_Enabled)
                    action.Process();
            }
        }

        /// <summary>
        /// Stand-in (host): sets the control the path names to a value from the next frame on
        /// ("&lt;Keyboard&gt;/w" 1 = held, 0 = released; an axis; a vector control takes (value, 0)).
        /// </summary>
        public static void SetControl(string path, float value)
        {
            var controls = ResolveCached(path);
            if (controls.Length == 0)
                throw new ArgumentException("No input control at path '" + path + "'", nameof(path));
            controls[0].SetHostValue(value);
        }

        /// <summary>
        /// Stand-in (host, between tests): releases every control, disables every enabled action,
        /// drops pending rebinding operations and the open file dialog, and forgets PlayerInputs.
        /// </summary>
        public static void Reset()
        {
            EnsureInitialized();
            foreach (var action in s_EnabledActions.ToArray())
            {
                action.m_Enabled = false;
                action.m_Phase = InputActionPhase.Disabled;
                action.m_Value = null;
            }
            s_EnabledActions.Clear();
            InputActionRebindingExtensions.s_Pending.Clear();
            PlayerInput.s_AllActivePlayers.Clear();
            foreach (var device in s_Devices)
            {
                device.ResetHostValue();
                device.Latch();
                device.Latch();
            }
            SimpleFileBrowser.FileBrowser.ResetDialog();
        }

        internal static InputControl[] ResolveCached(string path)
        {
            if (string.IsNullOrEmpty(path))
                return Array.Empty<InputControl>();
            EnsureInitialized();
            InputControl[] controls;
            if (!s_ResolveCache.TryGetValue(path, out controls))
            {
                controls = InputControlPath.Resolve(path).ToArray();
                s_ResolveCache[path] = controls;
            }
            return controls;
        }
    }
}
