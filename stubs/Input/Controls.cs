// Stand-in for UnityEngine.InputSystem.Controls (AxisControl, ButtonControl, KeyControl, Vector2Control, TouchControl): plain values set by the host.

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

        internal bool m_PendingPress;
        internal long m_LastPressSerial;

        public bool isPressed { get { return ReadValue() >= s_GlobalDefaultButtonPressPoint; } }

        public bool wasPressedThisFrame { get { return ReadValue() >= s_GlobalDefaultButtonPressPoint && ReadValueFromPreviousFrame() < s_GlobalDefaultButtonPressPoint; } }

        /// <summary>Stand-in (host): presses (true) or releases (false) the button from the next frame on.</summary>
        public void SetPressed(bool pressed) { SetValue(pressed ? 1f : 0f); }

        /// <summary>
        /// Stand-in (host): a press set between two frames is seen for at least one frame even if
        /// the host releases the button again before the next InputSystem.Update.
        /// </summary>
        public override void SetValue(float value)
        {
            if (m_VectorParent == null && value >= s_GlobalDefaultButtonPressPoint && m_Host < s_GlobalDefaultButtonPressPoint)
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
            if (m_PendingPress && m_Host < s_GlobalDefaultButtonPressPoint)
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
    }

    /// <summary>A Vector2 control with x and y axes (mouse position, delta, scroll).</summary>
    public class Vector2Control : InputControl<Vector2>
    {
        internal Vector2 m_Host;
        internal Vector2 m_Current;
        internal Vector2 m_Previous;

        internal void CreateAxes()
        {
            var x = new AxisControl { m_VectorParent = this, m_Component = 0 };
            x.Setup("x", displayName + " X", "Axis", this, device);
            var y = new AxisControl { m_VectorParent = this, m_Component = 1 };
            y.Setup("y", displayName + " Y", "Axis", this, device);
        }

        public override Vector2 ReadValue() { return m_Current; }

        public override Vector2 ReadValueFromPreviousFrame() { return m_Previous; }

        /// <summary>Stand-in (host): sets the vector this control gets at the next InputSystem.Update; it holds until changed.</summary>
        public void SetValue(Vector2 value) { m_Host = value; }

        internal override void SetHostValue(float value) { SetValue(new Vector2(value, 0f)); }

        internal override void Latch()
        {
            m_Previous = m_Current;
            m_Current = m_Host;
        }

        internal override void ResetHostValue() { m_Host = Vector2.zero; }
    }

    /// <summary>One touch of a touchscreen (the stand-in adds none: see Touchscreen).</summary>
    public class TouchControl : InputControl
    {
        public Vector2Control position { get; }
    }
}

namespace UnityEngine.InputSystem.LowLevel
{
    public enum MouseButton
    {
        Left,
        Right,
        Middle,
    }
}
