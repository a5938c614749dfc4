// Stand-in for UnityEngine.InputSystem.InputSystem: the device list and the per-frame update that latches host-set values and runs the actions.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        internal static readonly List<InputDevice> s_Devices = new List<InputDevice>();
        internal static readonly List<InputAction> s_EnabledActions = new List<InputAction>();
        internal static int s_UpdateCount;
        static bool s_Initialized;
        static readonly Dictionary<string, InputControl[]> s_ResolveCache = new Dictionary<string, InputControl[]>();

        public static string version { get { return "1.7.0-standin"; } }

        /// <summary>The devices present: a Keyboard and a Mouse from the start; the host may add a Touchscreen.</summary>
        public static ReadOnlyArray<InputDevice> devices
        {
            get { EnsureInitialized(); return new ReadOnlyArray<InputDevice>(s_Devices.ToArray()); }
        }

        internal static double CurrentTime { get { return Time.realtimeSinceStartup; } }

        internal static void EnsureInitialized()
        {
            if (s_Initialized)
                return;
            s_Initialized = true;
            AddDevice(new Keyboard());
            AddDevice(new Mouse());
        }

        /// <summary>
        /// One input frame (the frame loop calls it first): every device copies the values the
        /// host set into this frame's values, a pending interactive rebinding takes the control
        /// pressed, then every enabled action recomputes its value and fires its callbacks
        /// (its own events, its map's actionTriggered, and the ActionEvents of PlayerInputs).
        /// </summary>
        public static void Update()
        {
            EnsureInitialized();
            s_UpdateCount++;
            foreach (var device in s_Devices.ToArray())
                device.Latch();
            InputActionRebindingExtensions.ProcessPending();
            foreach (var action in s_EnabledActions.ToArray())
            {
                if (action.m_Enabled)
                    action.Process();
            }
        }

        public static TDevice AddDevice<TDevice>(string name = null) where TDevice : InputDevice, new()
        {
            EnsureInitialized();
            var device = new TDevice();
            if (!string.IsNullOrEmpty(name))
                device.m_Name = name;
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));
            EnsureInitialized();
            if (device.m_Added)
                return;
            // A second device of a layout gets a numbered name, as in Unity ("Mouse1").
            string baseName = device.m_Name;
            int suffix = 1;
            while (s_Devices.Exists(d => string.Equals(d.m_Name, device.m_Name, StringComparison.OrdinalIgnoreCase)))
                device.m_Name = baseName + suffix++;
            s_Devices.Add(device);
            device.m_Added = true;
            device.MakeCurrent();
            s_ResolveCache.Clear();
        }

        public static void RemoveDevice(InputDevice device)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));
            if (!s_Devices.Remove(device))
                return;
            device.m_Added = false;
            device.OnRemoved();
            // Another device of the same kind becomes current, as in Unity.
            for (int i = s_Devices.Count - 1; i >= 0; i--)
            {
                if (s_Devices[i].GetType() == device.GetType())
                {
                    s_Devices[i].MakeCurrent();
                    break;
                }
            }
            s_ResolveCache.Clear();
        }

        public static TDevice GetDevice<TDevice>() where TDevice : InputDevice
        {
            EnsureInitialized();
            for (int i = s_Devices.Count - 1; i >= 0; i--)
                if (s_Devices[i] is TDevice device)
                    return device;
            return null;
        }

        public static InputDevice GetDevice(string nameOrLayout)
        {
            EnsureInitialized();
            foreach (var device in s_Devices)
                if (string.Equals(device.name, nameOrLayout, StringComparison.OrdinalIgnoreCase) || device.HasLayout(nameOrLayout))
                    return device;
            return null;
        }

        /// <summary>The first control the path names ("&lt;Keyboard&gt;/w", "&lt;Mouse&gt;/position"), or null.</summary>
        public static InputControl FindControl(string path)
        {
            var controls = ResolveCached(path);
            return controls.Length > 0 ? controls[0] : null;
        }

        /// <summary>Puts a device's controls back to their defaults (keys/buttons released, vectors zero).</summary>
        public static void ResetDevice(InputDevice device, bool alsoResetDontResetControls = false)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));
            device.ResetHostValue();
        }

        /// <summary>
        /// Stand-in (host): sets the control the path names to a value from the next frame on
        /// ("&lt;Keyboard&gt;/w" 1 = held, 0 = released; an axis; a vector control takes (value, 0)).
        /// </summary>
        public static void SetControl(string path, float value)
        {
            Control(path).SetHostValue(value);
        }

        /// <summary>Stand-in (host): sets a vector control ("&lt;Mouse&gt;/position", "&lt;Mouse&gt;/delta", "&lt;Mouse&gt;/scroll").</summary>
        public static void SetControl(string path, Vector2 value)
        {
            Control(path).SetHostValue(value);
        }

        static InputControl Control(string path)
        {
            var control = FindControl(path);
            if (control == null)
                throw new ArgumentException("No input control at path '" + path + "'", nameof(path));
            return control;
        }

        /// <summary>
        /// Stand-in (host, between tests): releases every control, disables every enabled action,
        /// drops pending rebinding operations and the open file dialog, forgets PlayerInputs,
        /// and removes devices other than the first keyboard and mouse.
        /// </summary>
        public static void Reset()
        {
            EnsureInitialized();
            foreach (var action in s_EnabledActions.ToArray())
            {
                action.m_Enabled = false;
                action.m_Phase = InputActionPhase.Disabled;
                action.m_Value = null;
                action.m_Magnitude = 0;
            }
            s_EnabledActions.Clear();
            InputActionRebindingExtensions.s_Pending.Clear();
            PlayerInput.s_AllActivePlayers.Clear();
            foreach (var device in s_Devices.ToArray())
            {
                if (!(device is Keyboard) && !(device is Mouse))
                    RemoveDevice(device);
            }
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

        /// <summary>Runs callbacks one by one; as in Unity an exception in one is logged and the rest still run.</summary>
        internal static void InvokeSafely(Action<InputAction.CallbackContext> handlers, InputAction.CallbackContext context, InputAction action, InputActionPhase phase)
        {
            if (handlers == null)
                return;
            foreach (Action<InputAction.CallbackContext> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(context);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}
