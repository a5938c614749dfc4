// Stand-in for UnityEngine.InputSystem.InputBinding and InputControlPath: binding paths such as "<Keyboard>/w", overrides, display strings.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    [Serializable]
    public struct InputBinding
    {
        [Flags]
        internal enum Flags
        {
            Composite = 1 << 2,
            PartOfComposite = 1 << 3,
        }

        [SerializeField] internal string m_Name;
        [SerializeField] internal string m_Path;
        [SerializeField] internal Flags m_Flags;
        [NonSerialized] internal string m_OverridePath;

        public string name { get { return m_Name; } }
        public string overridePath { get { return m_OverridePath; } }
        /// <summary>The override path if one is set (an empty override disables the binding), else the path.</summary>
        public string effectivePath { get { return m_OverridePath ?? m_Path; } }

        public bool isComposite
        {
            get { return (m_Flags & Flags.Composite) != 0; }
            set { m_Flags = value ? m_Flags | Flags.Composite : m_Flags & ~Flags.Composite; }
        }

        public bool isPartOfComposite
        {
            get { return (m_Flags & Flags.PartOfComposite) != 0; }
            set { m_Flags = value ? m_Flags | Flags.PartOfComposite : m_Flags & ~Flags.PartOfComposite; }
        }

        /// <summary>As in Unity: "W" for "&lt;Keyboard&gt;/w", "LMB" for "&lt;Mouse&gt;/leftButton"; the path itself if no control has it.</summary>
        public string ToDisplayString()
        {
            var controls = InputSystem.ResolveCached(effectivePath);
            if (controls.Length == 0)
                return effectivePath ?? "";
            var control = controls[0];
            return string.IsNullOrEmpty(control.shortDisplayName) ? control.displayName : control.shortDisplayName;
        }
    }

    /// <summary>Control paths: "&lt;Layout&gt;/control/child".</summary>
    public static class InputControlPath
    {
        /// <summary>Every control of the devices that the path names.</summary>
        internal static List<InputControl> Resolve(string path)
        {
            var result = new List<InputControl>();
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return result;
            foreach (var device in InputSystem.s_Devices)
            {
                if (!string.Equals(parts[0], "<" + device.layout + ">", StringComparison.OrdinalIgnoreCase))
                    continue;
                InputControl control = device;
                for (int i = 1; i < parts.Length && control != null; i++)
                    control = control.FindChild(parts[i]);
                if (control != null)
                    result.Add(control);
            }
            return result;
        }

        /// <summary>True if the path names the control or one of its parents ("&lt;Gamepad&gt;" matches every gamepad control).</summary>
        internal static bool MatchesPrefix(string expected, InputControl control)
        {
            var named = InputSystem.ResolveCached(expected);
            for (var c = control; c != null; c = c.parent)
                if (Array.IndexOf(named, c) >= 0)
                    return true;
            return false;
        }
    }
}
