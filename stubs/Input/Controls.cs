// Stand-in for UnityEngine.InputSystem.Controls (AxisControl, ButtonControl, KeyControl, Vector2Control, TouchControl...): plain values set by the host.
using System;
using UnityEngine.InputSystem.LowLevel;

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>A float control. The host sets it with SetValue; the frame sees it after InputSystem.Update.</summary>
    public class AxisControl : InputControl<float>
    {
        internal float m_Host;
        internal float m_Current;
        internal float m_Previous;
        // A component (x or y) of a Vector2Control reads its parent's vector instead of own state.
        internal Vector2Control m_VectorParent;
        internal int m_Component;

        public override float ReadValue()
        {
            if (m_VectorParent != null)
                return m_VectorParent.ReadValue()[m_Component];
            return m_Current;
        }

        public override float ReadValueFromPreviousFrame()
        {
            if (m_VectorParent != null)
                return m_VectorParent.ReadValueFromPreviousFrame()[m_Component];
            return m_Previous;
        }

        public override float EvaluateMagnitude() { return Math.Abs(ReadValue()); }

        /// <summary>Stand-in (host): sets the value this control gets at the next InputSystem.Update; it holds until changed.</summary>
        public virtual void SetValue(float value)
        {
            if (m_VectorParent != null)
            {
                var v = m_VectorParent.m_Host;
                v[m_Component] = value;
                m_VectorParent.SetValue(v);
                return;
            }
            m_Host = value;
        }

        internal override void SetHostValue(float value) { SetValue(value); }
        internal override void SetHostValue(Vector2 value) { SetValue(value.x); }

        internal override void Latch()
        {
            if (m_VectorParent != null)
                return;
            m_Previous = m_Current;
            m_Current = m_Host;
        }

        internal override void ResetHostValue()
        {
            if (m_VectorParent == null)
                m_Host = 0f;
        }
    }

    /// <summary>A button: value 0 (released) or 1 (pressed); pressed at or above the press point.</summary>
    public class ButtonControl : AxisControl
    {
        internal static float s_GlobalDefaultButtonPressPoint = 0.5f;
        internal static long s_PressSerial;

        public float pressPoint = -1;
        internal bool m_PendingPress;
        internal long m_LastPressSerial;
        // Synthetic buttons (anyKey, shift...) compute their value from other controls when latched.
        internal Func<float> m_Source;

        public float pressPointOrDefault { get { return pressPoint > 0 ? pressPoint : s_GlobalDefaultButtonPressPoint; } }

        public bool isPressed { get { return ReadValue() >= pressPointOrDefault; } }

        public bool wasPressedThisFrame { get { return ReadValue() >= pressPointOrDefault && ReadValueFromPreviousFrame() < pressPointOrDefault; } }

        public bool wasReleasedThisFrame { get { return ReadValue() < pressPointOrDefault && ReadValueFromPreviousFrame() >= pressPointOrDefault; } }

        public bool IsValueConsideredPressed(float value) { return value >= pressPointOrDefault; }

        /// <summary>Stand-in (host): presses (true) or releases (false) the button from the next frame on.</summary>
        public void SetPressed(bool pressed) { SetValue(pressed ? 1f : 0f); }

        /// <summary>
        /// Stand-in (host): a press set between two frames is seen for at least one frame even if
        /// the host releases the button again before the next InputSystem.Update.
        /// </summary>
        public override void SetValue(float value)
        {
            if (m_VectorParent == null && value >= pressPointOrDefault && m_Host < pressPointOrDefault)
            {
                m_PendingPress = true;
                m_LastPressSerial = ++s_PressSerial;
            }
            base.SetValue(value);
        }

        internal override void Latch()
        {
            if (m_VectorParent != null)
                return;
            m_Previous = m_Current;
            if (m_Source != null)
            {
                m_Current = m_Source();
                if (m_Current >= pressPointOrDefault && m_Previous < pressPointOrDefault)
                    m_LastPressSerial = ++s_PressSerial;
                return;
            }
            if (m_PendingPress && m_Host < pressPointOrDefault)
                m_Current = 1f;
            else
                m_Current = m_Host;
            m_PendingPress = false;
        }

        internal override void ResetHostValue()
        {
            base.ResetHostValue();
            m_PendingPress = false;
        }
    }

    public class KeyControl : ButtonControl
    {
        internal Key m_KeyCode;

        public Key keyCode { get { return m_KeyCode; } }

        public int scanCode { get { return 0; } }
    }

    public class AnyKeyControl : ButtonControl
    {
    }

    /// <summary>A Vector2 control with x and y axes (mouse position, delta, scroll, touch position).</summary>
    public class Vector2Control : InputControl<Vector2>
    {
        internal Vector2 m_Host;
        internal Vector2 m_Current;
        internal Vector2 m_Previous;

        public AxisControl x { get; private set; }
        public AxisControl y { get; private set; }

        internal void CreateAxes()
        {
            x = new AxisControl { m_VectorParent = this, m_Component = 0 };
            x.Setup("x", displayName + " X", "Axis", this, device);
            y = new AxisControl { m_VectorParent = this, m_Component = 1 };
            y.Setup("y", displayName + " Y", "Axis", this, device);
        }

        public override Vector2 ReadValue() { return m_Current; }

        public override Vector2 ReadValueFromPreviousFrame() { return m_Previous; }

        public override float EvaluateMagnitude() { return ReadValue().magnitude; }

        /// <summary>Stand-in (host): sets the vector this control gets at the next InputSystem.Update; it holds until changed.</summary>
        public void SetValue(Vector2 value) { m_Host = value; }

        internal override void SetHostValue(float value) { SetValue(new Vector2(value, 0f)); }
        internal override void SetHostValue(Vector2 value) { SetValue(value); }

        internal override void Latch()
        {
            m_Previous = m_Current;
            m_Current = m_Host;
        }

        internal override void ResetHostValue() { m_Host = Vector2.zero; }
    }

    public class TouchPressControl : ButtonControl
    {
    }

    /// <summary>One touch of a touchscreen: press, position, delta, pressure.</summary>
    public class TouchControl : InputControl<TouchState>
    {
        internal int m_TouchId;

        public TouchPressControl press { get; private set; }
        public Vector2Control position { get; private set; }
        public Vector2Control delta { get; private set; }
        public AxisControl pressure { get; private set; }

        public bool isInProgress { get { return press.isPressed; } }

        internal void CreateChildren()
        {
            press = new TouchPressControl();
            press.Setup("press", "Press", "Button", this, device);
            position = new Vector2Control();
            position.Setup("position", "Position", "Vector2", this, device);
            position.CreateAxes();
            delta = new Vector2Control();
            delta.Setup("delta", "Delta", "Vector2", this, device);
            delta.CreateAxes();
            pressure = new AxisControl();
            pressure.Setup("pressure", "Pressure", "Axis", this, device);
        }

        public override TouchState ReadValue()
        {
            return new TouchState
            {
                touchId = press.isPressed ? m_TouchId : 0,
                position = position.ReadValue(),
                delta = delta.ReadValue(),
                pressure = press.ReadValue(),
            };
        }

        public override TouchState ReadValueFromPreviousFrame()
        {
            return new TouchState
            {
                touchId = press.ReadValueFromPreviousFrame() >= press.pressPointOrDefault ? m_TouchId : 0,
                position = position.ReadValueFromPreviousFrame(),
                delta = delta.ReadValueFromPreviousFrame(),
                pressure = press.ReadValueFromPreviousFrame(),
            };
        }

        public override float EvaluateMagnitude() { return press.ReadValue(); }

        internal override void SetHostValue(float value) { press.SetValue(value); }
        internal override void SetHostValue(Vector2 value) { position.SetValue(value); }
    }
}

namespace UnityEngine.InputSystem.LowLevel
{
    public struct TouchState
    {
        public int touchId;
        public Vector2 position;
        public Vector2 delta;
        public float pressure;
    }

    public enum MouseButton
    {
        Left,
        Right,
        Middle,
        Forward,
        Back
    }
}
