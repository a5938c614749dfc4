// Stand-in for UnityEngine.InputSystem.InputBinding and InputControlPath: binding paths such as "<Keyboard>/w", overrides, display strings.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.InputSystem
{
    [Serializable]
    public struct InputBinding : IEquatable<InputBinding>
    {
        public const char Separator = ';';

        [Flags]
        public enum DisplayStringOptions
        {
            DontUseShortDisplayNames = 1 << 0,
            DontOmitDevice = 1 << 1,
            DontIncludeInteractions = 1 << 2,
            IgnoreBindingOverrides = 1 << 3,
        }

        [Flags]
        internal enum Flags
        {
            None = 0,
            Composite = 1 << 2,
            PartOfComposite = 1 << 3,
        }

        [SerializeField] internal string m_Name;
        [SerializeField] internal string m_Id;
        [SerializeField] internal string m_Path;
        [SerializeField] internal string m_Interactions;
        [SerializeField] internal string m_Processors;
        [SerializeField] internal string m_Groups;
        [SerializeField] internal string m_Action;
        [SerializeField] internal Flags m_Flags;
        [NonSerialized] internal string m_OverridePath;

        public InputBinding(string path, string action = null, string groups = null, string processors = null, string interactions = null, string name = null)
        {
            m_Path = path;
            m_Action = action;
            m_Groups = groups;
            m_Processors = processors;
            m_Interactions = interactions;
            m_Name = name;
            m_Id = Guid.NewGuid().ToString();
            m_Flags = Flags.None;
            m_OverridePath = null;
        }

        public string name { get { return m_Name; } set { m_Name = value; } }
        public Guid id
        {
            get { return string.IsNullOrEmpty(m_Id) ? Guid.Empty : new Guid(m_Id); }
            set { m_Id = value.ToString(); }
        }
        public string path { get { return m_Path; } set { m_Path = value; } }
        public string overridePath { get { return m_OverridePath; } set { m_OverridePath = value; } }
        /// <summary>The override path if one is set (an empty override disables the binding), else the path.</summary>
        public string effectivePath { get { return m_OverridePath ?? m_Path; } }
        public string interactions { get { return m_Interactions; } set { m_Interactions = value; } }
        public string effectiveInteractions { get { return m_Interactions; } }
        public string processors { get { return m_Processors; } set { m_Processors = value; } }
        public string effectiveProcessors { get { return m_Processors; } }
        public string groups { get { return m_Groups; } set { m_Groups = value; } }
        public string action { get { return m_Action; } set { m_Action = value; } }
        public bool hasOverrides { get { return m_OverridePath != null; } }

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

        /// <summary>As in Unity: "W" for "&lt;Keyboard&gt;/w", "LMB" for "&lt;Mouse&gt;/leftButton".</summary>
        public string ToDisplayString(DisplayStringOptions options = default, InputControl control = null)
        {
            string p = (options & DisplayStringOptions.IgnoreBindingOverrides) != 0 ? m_Path : effectivePath;
            if (isComposite)
                return InputControlPath.Humanize(m_Name ?? InputControlPath.CompositeName(p));
            var pathOptions = InputControlPath.HumanReadableStringOptions.None;
            if ((options & DisplayStringOptions.DontOmitDevice) == 0)
                pathOptions |= InputControlPath.HumanReadableStringOptions.OmitDevice;
            if ((options & DisplayStringOptions.DontUseShortDisplayNames) == 0)
                pathOptions |= InputControlPath.HumanReadableStringOptions.UseShortNames;
            return InputControlPath.ToHumanReadableString(p, pathOptions, control);
        }

        public string ToDisplayString(out string deviceLayoutName, out string controlPath, DisplayStringOptions options = default)
        {
            InputControlPath.Parse(effectivePath, out deviceLayoutName, out var parts);
            controlPath = string.Join("/", parts);
            return ToDisplayString(options);
        }

        public bool Equals(InputBinding other)
        {
            return m_Path == other.m_Path && m_OverridePath == other.m_OverridePath && m_Name == other.m_Name
                && m_Groups == other.m_Groups && m_Action == other.m_Action && m_Flags == other.m_Flags;
        }

        public override bool Equals(object obj) { return obj is InputBinding b && Equals(b); }

        public override int GetHashCode() { return (effectivePath ?? "").GetHashCode(); }

        public static bool operator ==(InputBinding left, InputBinding right) { return left.Equals(right); }
        public static bool operator !=(InputBinding left, InputBinding right) { return !left.Equals(right); }

        public override string ToString()
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(m_Action))
                sb.Append(m_Action).Append(':');
            sb.Append(effectivePath);
            if (!string.IsNullOrEmpty(m_Groups))
                sb.Append('[').Append(m_Groups).Append(']');
            return sb.ToString();
        }
    }

    /// <summary>Control paths: "&lt;Layout&gt;/control/child" or "/DeviceName/control", "*" as a wildcard.</summary>
    public static class InputControlPath
    {
        public const string Wildcard = "*";
        public const char Separator = '/';

        [Flags]
        public enum HumanReadableStringOptions
        {
            None = 0,
            OmitDevice = 1 << 1,
            UseShortNames = 1 << 2,
        }

        /// <summary>Splits a path into its device part (layout or name, without brackets) and the control names below it.</summary>
        internal static bool Parse(string path, out string device, out string[] parts)
        {
            device = null;
            parts = Array.Empty<string>();
            if (string.IsNullOrEmpty(path))
                return false;
            var split = path.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length == 0)
                return false;
            device = StripDecorations(split[0]);
            parts = new string[split.Length - 1];
            for (int i = 1; i < split.Length; i++)
                parts[i - 1] = StripDecorations(split[i]);
            return true;
        }

        /// <summary>Drops "{usage}" and "#(displayName)" parts; keeps "&lt;Layout&gt;" brackets.</summary>
        static string StripDecorations(string part)
        {
            int brace = part.IndexOf('{');
            if (brace > 0 && part[0] == '<')
                part = part.Substring(0, brace);
            else if (brace == 0)
                return part;
            int hash = part.IndexOf("#(", StringComparison.Ordinal);
            if (hash >= 0)
                part = part.Substring(0, hash);
            return part;
        }

        internal static bool DeviceMatches(string devicePart, InputDevice device)
        {
            if (devicePart == Wildcard)
                return true;
            if (devicePart.StartsWith("<") && devicePart.EndsWith(">"))
                return device.HasLayout(devicePart.Substring(1, devicePart.Length - 2));
            if (devicePart.StartsWith("{"))
                return false;
            return string.Equals(device.name, devicePart, StringComparison.OrdinalIgnoreCase);
        }

        static bool NameMatches(string pattern, InputControl control)
        {
            if (pattern == Wildcard)
                return true;
            if (pattern.StartsWith("<") && pattern.EndsWith(">"))
                return string.Equals(control.layout, pattern.Substring(1, pattern.Length - 2), StringComparison.OrdinalIgnoreCase);
            if (string.Equals(control.name, pattern, StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (var alias in control.m_Aliases)
                if (string.Equals(alias, pattern, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>The control's chain from its device down (device first).</summary>
        static List<InputControl> Chain(InputControl control)
        {
            var chain = new List<InputControl>();
            for (var c = control; c != null; c = c.parent)
                chain.Insert(0, c);
            return chain;
        }

        public static bool Matches(string expected, InputControl control)
        {
            if (control == null || !Parse(expected, out var device, out var parts))
                return false;
            var chain = Chain(control);
            if (!(chain[0] is InputDevice d) || !DeviceMatches(device, d))
                return false;
            if (chain.Count - 1 != parts.Length)
            {
                // "<Touchscreen>/position" style shortcuts name a control deeper in the device.
                return parts.Length > 0 && ResolveInDevice(d, parts, 0).Contains(control);
            }
            for (int i = 0; i < parts.Length; i++)
                if (!NameMatches(parts[i], chain[i + 1]))
                    return false;
            return true;
        }

        /// <summary>True if the path names the control or one of its parents ("&lt;Gamepad&gt;" matches every gamepad control).</summary>
        public static bool MatchesPrefix(string expected, InputControl control)
        {
            for (var c = control; c != null; c = c.parent)
                if (Matches(expected, c))
                    return true;
            return false;
        }

        /// <summary>Every control of the added devices that the path names.</summary>
        internal static List<InputControl> Resolve(string path)
        {
            var result = new List<InputControl>();
            if (!Parse(path, out var device, out var parts))
                return result;
            InputSystem.EnsureInitialized();
            foreach (var d in InputSystem.s_Devices)
            {
                if (!DeviceMatches(device, d))
                    continue;
                if (parts.Length == 0)
                    result.Add(d);
                else
                    result.AddRange(ResolveInDevice(d, parts, 0));
            }
            return result;
        }

        static List<InputControl> ResolveInDevice(InputControl parent, string[] parts, int index)
        {
            var result = new List<InputControl>();
            string part = parts[index];
            var candidates = new List<InputControl>();
            if (part == Wildcard || part.StartsWith("<"))
            {
                foreach (var child in parent.m_Children)
                    if (NameMatches(part, child))
                        candidates.Add(child);
            }
            else
            {
                var child = parent.FindChild(part);
                if (child != null)
                    candidates.Add(child);
            }
            foreach (var c in candidates)
            {
                if (index == parts.Length - 1)
                    result.Add(c);
                else
                    result.AddRange(ResolveInDevice(c, parts, index + 1));
            }
            return result;
        }

        public static InputControl TryFindControl(InputControl control, string path, int indexInPath = 0)
        {
            if (control == null || string.IsNullOrEmpty(path))
                return null;
            if (path.StartsWith("/") || path.StartsWith("<") || path.StartsWith("*"))
            {
                foreach (var c in Resolve(path))
                    if (c == control || MatchesPrefix(control.path, c))
                        return c;
                return null;
            }
            return control.TryGetChildControl(path);
        }

        public static string TryGetDeviceLayout(string path)
        {
            if (!Parse(path, out var device, out _))
                return null;
            if (device.StartsWith("<") && device.EndsWith(">"))
                return device.Substring(1, device.Length - 2);
            return device;
        }

        internal static string CompositeName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            int paren = path.IndexOf('(');
            return paren >= 0 ? path.Substring(0, paren) : path;
        }

        /// <summary>"leftShift" -> "Left Shift", "buttonSouth" -> "Button South".</summary>
        internal static string Humanize(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "";
            var sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char ch = name[i];
                if (i == 0)
                    sb.Append(char.ToUpperInvariant(ch));
                else if (char.IsUpper(ch) && !char.IsUpper(name[i - 1]))
                    sb.Append(' ').Append(ch);
                else if (char.IsDigit(ch) && !char.IsDigit(name[i - 1]))
                    sb.Append(' ').Append(ch);
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>As in Unity: "W [Keyboard]", or "W" with OmitDevice.</summary>
        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            if (!Parse(path, out var device, out var parts))
                return "";
            string deviceName = device.Trim('<', '>');
            string controlText;
            InputControl resolved = control;
            if (resolved == null)
            {
                var found = Resolve(path);
                if (found.Count > 0)
                    resolved = found[0];
            }
            if (resolved != null && !(resolved is InputDevice))
            {
                bool useShort = (options & HumanReadableStringOptions.UseShortNames) != 0 && !string.IsNullOrEmpty(resolved.shortDisplayName);
                controlText = useShort ? resolved.shortDisplayName : resolved.displayName;
            }
            else
            {
                var names = new List<string>();
                foreach (var part in parts)
                    names.Add(part.Length == 1 ? part.ToUpperInvariant() : Humanize(part.Trim('<', '>')));
                controlText = string.Join("/", names);
            }
            if (parts.Length == 0)
                return Humanize(deviceName);
            if ((options & HumanReadableStringOptions.OmitDevice) != 0)
                return controlText;
            return controlText + " [" + Humanize(deviceName) + "]";
        }
    }
}
