// Stand-in for UnityEngine.InputSystem's InputControl, InputControl<TValue> and InputControlExtensions (values the host sets, latched each frame).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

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
        internal InputDevice m_Device;
        internal InputControl m_Parent;
        internal List<InputControl> m_Children = new List<InputControl>();

        public string name { get { return m_Name; } }
        public string displayName { get { return m_DisplayName ?? m_Name; } }
        public string shortDisplayName { get { return m_ShortDisplayName; } }
        public string layout { get { return m_Layout; } }
        public InputDevice device { get { return m_Device; } }
        public InputControl parent { get { return m_Parent; } }

        public virtual object ReadValueAsObject() { return null; }

        /// <summary>How far the control is actuated (0 = at rest); -1 if it has no magnitude.</summary>
        public virtual float EvaluateMagnitude() { return -1f; }

        internal InputControl FindChild(string childName)
        {
            foreach (var child in m_Children)
            {
                if (string.Equals(child.m_Name, childName, StringComparison.OrdinalIgnoreCase))
                    return child;
            }
            return null;
        }

        /// <summary>Copies the value the host set into this frame's value (InputSystem.Update).</summary>
        internal virtual void Latch() { }

        /// <summary>Puts the host value back to the control's default (released/zero).</summary>
        internal virtual void ResetHostValue() { }

        /// <summary>Host: sets the value from a float (buttons/axes) - vectors take it as (value, 0).</summary>
        internal virtual void SetHostValue(float value) { throw new InvalidOperationException("A device has no value of its own: set one of its controls"); }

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
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        public abstract TValue ReadValue();

        public abstract TValue ReadValueFromPreviousFrame();

        public override object ReadValueAsObject() { return ReadValue(); }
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
    }

    /// <summary>Lenient conversions between the value kinds the stand-in's controls produce.</summary>
    internal static class InputValueConvert
    {
        public static float Magnitude(object value)
        {
            if (value is float f) return Math.Abs(f);
            if (value is Vector2 v) return v.magnitude;
            return 0f;
        }

        public static float ToFloat(object value)
        {
            if (value is float f) return f;
            if (value is Vector2 v) return v.magnitude;
            return 0f;
        }

        public static Vector2 ToVector2(object value)
        {
            if (value is Vector2 v) return v;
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
            if (type == typeof(Vector2)) return (TValue)(object)ToVector2(value);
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
