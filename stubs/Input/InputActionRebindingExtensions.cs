// Stand-in for UnityEngine.InputSystem.InputActionRebindingExtensions: binding overrides and interactive rebinding (the next control the host presses).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public static class InputActionRebindingExtensions
    {
        internal static readonly List<RebindingOperation> s_Pending = new List<RebindingOperation>();

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (bindingIndex < 0 || bindingIndex >= action.bindings.Count)
                throw new ArgumentOutOfRangeException(nameof(bindingIndex), "Binding index " + bindingIndex + " is out of range for action '" + action.name + "'");
            action.m_Bindings[bindingIndex].m_OverridePath = path;
        }

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var operation = new RebindingOperation().WithAction(action);
            if (bindingIndex >= 0)
                operation.WithTargetBinding(bindingIndex);
            return operation;
        }

        /// <summary>Called by InputSystem.Update after the devices latched: a pending operation takes the first control pressed since it started.</summary>
        internal static void ProcessPending()
        {
            foreach (var operation in s_Pending.ToArray())
                operation.Process();
        }

        /// <summary>
        /// An interactive rebinding: after Start, the next control the host presses (a key or a
        /// mouse button not excluded) becomes the override path of the target binding, then
        /// OnComplete runs.
        /// </summary>
        public sealed class RebindingOperation : IDisposable
        {
            internal InputAction m_Action;
            internal int m_TargetBindingIndex = -1;
            internal readonly List<string> m_Excluded = new List<string>();
            internal string m_ExpectedControlType;
            internal Action<RebindingOperation> m_OnComplete;
            internal long m_StartSerial;

            public RebindingOperation WithAction(InputAction action)
            {
                m_Action = action;
                if (action != null && action.m_ExpectedControlType != null)
                    m_ExpectedControlType = action.m_ExpectedControlType;
                return this;
            }

            public RebindingOperation WithTargetBinding(int bindingIndex)
            {
                m_TargetBindingIndex = bindingIndex;
                if (m_Action != null && bindingIndex >= 0 && bindingIndex < m_Action.bindings.Count && m_Action.bindings[bindingIndex].isPartOfComposite)
                    m_ExpectedControlType = "Button";
                return this;
            }

            public RebindingOperation WithControlsExcluding(string path)
            {
                if (!string.IsNullOrEmpty(path))
                    m_Excluded.Add(path);
                return this;
            }

            /// <summary>Kept for the API; the stand-in completes on the frame of the first match.</summary>
            public RebindingOperation OnMatchWaitForAnother(float seconds)
            {
                return this;
            }

            public RebindingOperation OnComplete(Action<RebindingOperation> callback)
            {
                m_OnComplete = callback;
                return this;
            }

            public RebindingOperation Start()
            {
                if (s_Pending.Contains(this))
                    return this;
                if (m_Action.m_Enabled)
                    throw new InvalidOperationException("Cannot rebind action '" + m_Action.name + "' while it is enabled");
                m_StartSerial = ButtonControl.s_PressSerial;
                s_Pending.Add(this);
                return this;
            }

            public void Dispose()
            {
                s_Pending.Remove(this);
            }

            /// <summary>The selected control's path becomes the target binding's override, then OnComplete runs.</summary>
            void Complete(InputControl selected)
            {
                m_Action.ApplyBindingOverride(m_TargetBindingIndex, GeneratePath(selected));
                s_Pending.Remove(this);
                m_OnComplete?.Invoke(this);
            }

            /// <summary>"&lt;Keyboard&gt;/w" style path of a control (layout of its device, then names).</summary>
            static string GeneratePath(InputControl control)
            {
                var names = new List<string>();
                InputControl c = control;
                for (; c != null && !(c is InputDevice); c = c.parent)
                    names.Insert(0, c.name);
                string device = control.device != null ? control.device.layout : "";
                return "<" + device + ">/" + string.Join("/", names);
            }

            /// <summary>
            /// The expected control type is checked only coarsely: "Button" or "Key" takes any
            /// ButtonControl, "Vector2" takes any Vector2Control, and any other type lets every
            /// control through. Unity instead matches the control's layout against the expected
            /// type.
            /// </summary>
            bool Accepts(InputControl control)
            {
                foreach (var excluded in m_Excluded)
                    if (InputControlPath.MatchesPrefix(excluded, control))
                        return false;
                if (!string.IsNullOrEmpty(m_ExpectedControlType))
                {
                    string expected = m_ExpectedControlType;
                    bool isButton = control is ButtonControl;
                    if ((expected == "Button" || expected == "Key") && !isButton)
                        return false;
                    if (expected == "Vector2" && !(control is Vector2Control))
                        return false;
                }
                return true;
            }

            /// <summary>
            /// The only candidates are ButtonControls pressed this frame after Start, and the first
            /// one found in device and control list order wins. Unity's rebinding also picks up
            /// axes and other actuated controls.
            /// </summary>
            internal void Process()
            {
                foreach (var device in InputSystem.s_Devices)
                {
                    foreach (var control in device.m_AllControls)
                    {
                        var button = control as ButtonControl;
                        if (button == null || !button.wasPressedThisFrame || button.m_LastPressSerial <= m_StartSerial)
                            continue;
                        if (!Accepts(control))
                            continue;
                        Complete(control);
                        return;
                    }
                }
            }
        }
    }
}
