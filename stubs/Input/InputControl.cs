// Stand-in for UnityEngine.InputSystem's InputControl, InputControl<TValue> and InputControlExtensions (values the host sets, latched each frame).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// One control of a device (a key, a button, an axis, a vector...). The host sets a value on
    /// it; InputSystem.Update latches that value as this frame's value and keeps the one before
    /// as the previous frame's value.
    /// </summary>
    public abstract class InputControl
    {
        internal string m_Name;
        internal string m_DisplayName;
        internal string m_ShortDisplayName;
        internal string m_Layout;
        internal string[] m_Aliases = Array.Empty<string>();
        internal InputDevice m_Device;
        internal InputControl m_Parent;
        internal List<InputControl> m_Children = new List<InputControl>();
        internal bool m_Synthetic;
        internal bool m_Noisy;

        public string name { get { return m_Name; } }
        public string displayName { get { return m_DisplayName ?? m_Name; } }
        public string shortDisplayName { get { return m_ShortDisplayName; } }
        public string layout { get { return m_Layout; } }
        public InputDevice device { get { return m_Device; } }
        public InputControl parent { get { return m_Parent; } }
        public ReadOnlyArray<InputControl> children { get { return new ReadOnlyArray<InputControl>(m_Children.ToArray()); } }
        public ReadOnlyArray<string> aliases { get { return new ReadOnlyArray<string>(m_Aliases); } }
        public bool synthetic { get { return m_Synthetic; } }
        public bool noisy { get { return m_Noisy; } }

        public string path
        {
            get
            {
                if (m_Parent == null)
                    return "/" + m_Name;
                return m_Parent.path + "/" + m_Name;
            }
        }

        public abstract Type valueType { get; }

        public abstract object ReadValueAsObject();

        /// <summary>How far the control is actuated (0 = at rest); -1 if it has no magnitude.</summary>
        public virtual float EvaluateMagnitude() { return -1f; }

        public InputControl this[string path]
        {
            get
            {
                var control = TryGetChildControl(path);
                if (control == null)
                    throw new KeyNotFoundException("Cannot find control '" + path + "' as child of '" + this + "'");
                return control;
            }
        }

        public InputControl TryGetChildControl(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            InputControl current = this;
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                current = current.FindChild(part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public TControl TryGetChildControl<TControl>(string path) where TControl : InputControl
        {
            return TryGetChildControl(path) as TControl;
        }

        internal virtual InputControl FindChild(string childName)
        {
            foreach (var child in m_Children)
            {
                if (string.Equals(child.m_Name, childName, StringComparison.OrdinalIgnoreCase))
                    return child;
            }
            foreach (var child in m_Children)
            {
                foreach (var alias in child.m_Aliases)
                    if (string.Equals(alias, childName, StringComparison.OrdinalIgnoreCase))
                        return child;
            }
            return null;
        }

        /// <summary>The value this control had in the previous frame (before the last latch).</summary>
        internal abstract object ReadPreviousValueAsObject();

        /// <summary>Copies the value the host set into this frame's value (InputSystem.Update).</summary>
        internal virtual void Latch() { }

        /// <summary>Puts the host value back to the control's default (released/zero).</summary>
        internal virtual void ResetHostValue() { }

        /// <summary>Host: sets the value from a float (buttons/axes) - vectors take it as (value, 0).</summary>
        internal abstract void SetHostValue(float value);

        /// <summary>Host: sets the value from a vector (vectors) - buttons/axes take its x.</summary>
        internal abstract void SetHostValue(Vector2 value);

        internal void Setup(string controlName, string display, string layoutName, InputControl parentControl, InputDevice owner)
        {
            m_Name = controlName;
            m_DisplayName = display;
            m_Layout = layoutName;
            m_Parent = parentControl;
            m_Device = owner;
            if (parentControl != null)
                parentControl.m_Children.Add(this);
            if (owner != null && owner != this)
                owner.m_AllControls.Add(this);
        }

        public override string ToString() { return m_Layout + ":" + path; }
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        public override Type valueType { get { return typeof(TValue); } }

        public abstract TValue ReadValue();

        public abstract TValue ReadValueFromPreviousFrame();

        public TValue ReadDefaultValue() { return default(TValue); }

        public override object ReadValueAsObject() { return ReadValue(); }

        internal override object ReadPreviousValueAsObject() { return ReadValueFromPreviousFrame(); }
    }

    public static class InputControlExtensions
    {
        /// <summary>True when the control is actuated at least to the press point (0 = the default 0.5).</summary>
        public static bool IsPressed(this InputControl control, float buttonPressPoint = 0)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));
            if (control is ButtonControl button && buttonPressPoint <= 0)
                return button.isPressed;
            if (buttonPressPoint <= 0)
                buttonPressPoint = ButtonControl.s_GlobalDefaultButtonPressPoint;
            return control.EvaluateMagnitude() >= buttonPressPoint;
        }

        public static bool IsActuated(this InputControl control, float threshold = 0)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));
            float magnitude = control.EvaluateMagnitude();
            if (magnitude < 0)
                return false;
            if (threshold <= 0)
                return magnitude > 0;
            return magnitude >= threshold;
        }

        public static float ReadValueAsFloat(this InputControl control)
        {
            return InputValueConvert.ToFloat(control.ReadValueAsObject());
        }
    }

    /// <summary>Lenient conversions between the value kinds the stand-in's controls produce.</summary>
    internal static class InputValueConvert
    {
        public static float Magnitude(object value)
        {
            if (value == null) return 0f;
            if (value is float f) return Math.Abs(f);
            if (value is Vector2 v) return v.magnitude;
            if (value is bool b) return b ? 1f : 0f;
            if (value is LowLevel.TouchState t) return t.pressure;
            if (value is int i) return Math.Abs(i);
            if (value is double d) return (float)Math.Abs(d);
            return 0f;
        }

        public static float ToFloat(object value)
        {
            if (value == null) return 0f;
            if (value is float f) return f;
            if (value is Vector2 v) return v.magnitude;
            if (value is bool b) return b ? 1f : 0f;
            if (value is int i) return i;
            if (value is double d) return (float)d;
            if (value is LowLevel.TouchState t) return t.pressure;
            return 0f;
        }

        public static Vector2 ToVector2(object value)
        {
            if (value == null) return Vector2.zero;
            if (value is Vector2 v) return v;
            if (value is Vector3 v3) return new Vector2(v3.x, v3.y);
            if (value is LowLevel.TouchState t) return t.position;
            return new Vector2(ToFloat(value), 0f);
        }

        public static TValue Convert<TValue>(object value) where TValue : struct
        {
            if (value == null)
                return default(TValue);
            if (value is TValue direct)
                return direct;
            var type = typeof(TValue);
            if (type == typeof(float)) return (TValue)(object)ToFloat(value);
            if (type == typeof(double)) return (TValue)(object)(double)ToFloat(value);
            if (type == typeof(int)) return (TValue)(object)(int)ToFloat(value);
            if (type == typeof(bool)) return (TValue)(object)(ToFloat(value) >= ButtonControl.s_GlobalDefaultButtonPressPoint);
            if (type == typeof(Vector2)) return (TValue)(object)ToVector2(value);
            if (type == typeof(Vector3)) return (TValue)(object)(Vector3)ToVector2(value);
            throw new InvalidOperationException("Cannot read value of type '" + type.Name + "' from a value of type '" + value.GetType().Name + "'");
        }

        public static bool ValuesEqual(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            return a.Equals(b);
        }
    }
}
