// Stand-in for UnityEngine.InputSystem.InputAction (with CallbackContext, InputActionType, InputActionPhase): values from bindings, phases and callbacks each InputSystem.Update.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled,
    }

    [Serializable]
    public sealed class InputAction
    {
        [SerializeField] internal string m_Name;
        [SerializeField] internal InputActionType m_Type;
        [SerializeField] internal string m_ExpectedControlType;
        [SerializeField] internal string m_Id;
        [SerializeField] internal InputBinding[] m_Bindings = Array.Empty<InputBinding>();

        [NonSerialized] internal InputActionMap m_ActionMap;
        [NonSerialized] internal bool m_Enabled;
        [NonSerialized] internal InputActionPhase m_Phase = InputActionPhase.Disabled;
        [NonSerialized] internal object m_Value;
        [NonSerialized] internal bool m_SuppressUntilReleased;
        [NonSerialized] internal bool m_HasHostValue;
        [NonSerialized] internal object m_HostValue;

        public InputAction()
        {
            m_Id = Guid.NewGuid().ToString();
        }

        public string name { get { return m_Name; } }
        public Guid id
        {
            get
            {
                if (string.IsNullOrEmpty(m_Id))
                    m_Id = Guid.NewGuid().ToString();
                return new Guid(m_Id);
            }
        }
        public InputActionMap actionMap { get { return m_ActionMap; } }
        public ReadOnlyArray<InputBinding> bindings { get { return new ReadOnlyArray<InputBinding>(m_Bindings ?? Array.Empty<InputBinding>()); } }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return InputValueConvert.Convert<TValue>(m_Value);
        }

        bool IsInProgress() { return m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed; }

        public void Enable()
        {
            if (m_Enabled)
                return;
            m_Enabled = true;
            m_Phase = InputActionPhase.Waiting;
            m_Value = null;
            // As in Unity, buttons do no initial state check: a key already held when the action
            // is enabled does not trigger it until it is released and pressed again.
            m_SuppressUntilReleased = m_Type != InputActionType.Value && InputValueConvert.Magnitude(ComputeValue()) > 0;
            InputSystem.s_EnabledActions.Add(this);
        }

        public void Disable()
        {
            if (!m_Enabled)
                return;
            if (IsInProgress())
            {
                m_Value = ZeroLike(m_Value);
                Fire(InputActionPhase.Canceled);
            }
            m_Enabled = false;
            m_Phase = InputActionPhase.Disabled;
            m_Value = null;
            InputSystem.s_EnabledActions.Remove(this);
        }

        /// <summary>Stand-in (host): the action reads this value (float or Vector2) instead of its bindings until ClearHostValue.</summary>
        public void SetHostValue(float value) { m_HasHostValue = true; m_HostValue = value; }

        /// <summary>Stand-in (host): the action reads this vector instead of its bindings until ClearHostValue.</summary>
        public void SetHostValue(Vector2 value) { m_HasHostValue = true; m_HostValue = value; }

        /// <summary>Stand-in (host): the action reads its bindings again.</summary>
        public void ClearHostValue() { m_HasHostValue = false; m_HostValue = null; }

        internal void AddBindingInternal(InputBinding binding)
        {
            var list = new List<InputBinding>(m_Bindings ?? Array.Empty<InputBinding>());
            list.Add(binding);
            m_Bindings = list.ToArray();
        }

        // ---- evaluation (InputSystem.Update) ----

        /// <summary>Recomputes the value from the bindings and moves through the phases, firing callbacks.</summary>
        internal void Process()
        {
            object value = ComputeValue();
            float magnitude = InputValueConvert.Magnitude(value);
            if (m_SuppressUntilReleased)
            {
                if (magnitude > 0)
                {
                    value = ZeroLike(value);
                    magnitude = 0;
                }
                else
                    m_SuppressUntilReleased = false;
            }

            float pressPoint = ButtonControl.s_GlobalDefaultButtonPressPoint;
            object previous = m_Value;
            m_Value = value;

            switch (m_Type)
            {
                case InputActionType.Value:
                    if (magnitude > 0)
                    {
                        if (m_Phase == InputActionPhase.Waiting)
                        {
                            Fire(InputActionPhase.Started);
                            if (m_Enabled)
                                Fire(InputActionPhase.Performed, InputActionPhase.Started);
                        }
                        else if (!InputValueConvert.ValuesEqual(previous, value))
                            Fire(InputActionPhase.Performed, InputActionPhase.Started);
                    }
                    else if (IsInProgress())
                        Fire(InputActionPhase.Canceled);
                    break;

                case InputActionType.Button:
                    if (m_Phase == InputActionPhase.Waiting && magnitude > 0)
                        Fire(InputActionPhase.Started);
                    if (m_Enabled && m_Phase == InputActionPhase.Started && magnitude >= pressPoint)
                        Fire(InputActionPhase.Performed, InputActionPhase.Performed);
                    if (m_Enabled && ((m_Phase == InputActionPhase.Performed && magnitude < pressPoint * 0.75f)
                        || (m_Phase == InputActionPhase.Started && magnitude <= 0)))
                        Fire(InputActionPhase.Canceled);
                    break;
            }
        }

        void Fire(InputActionPhase phase, InputActionPhase phaseAfter = InputActionPhase.Waiting)
        {
            m_Phase = phase;
            // Callbacks reach only PlayerInput.DispatchAction; Unity's InputAction also raises its
            // own started, performed and canceled events, which this stub does not have.
            PlayerInput.DispatchAction(new CallbackContext(this, phase));
            if (m_Enabled && m_Phase == phase)
            {
                if (phase == InputActionPhase.Canceled)
                    m_Phase = InputActionPhase.Waiting;
                else if (phase == InputActionPhase.Performed)
                    m_Phase = phaseAfter;
            }
        }

        internal static object ZeroLike(object value)
        {
            if (value is Vector2) return Vector2.zero;
            if (value == null) return null;
            return 0f;
        }

        /// <summary>The value of the most actuated binding (a 2D vector composite gives one value from its parts).</summary>
        internal object ComputeValue()
        {
            if (m_HasHostValue)
                return m_HostValue;
            object best = null;
            float bestMagnitude = -1f;
            var all = m_Bindings ?? Array.Empty<InputBinding>();
            for (int i = 0; i < all.Length; i++)
            {
                var binding = all[i];
                if (binding.isPartOfComposite)
                    continue;
                if (binding.isComposite)
                {
                    int end = i + 1;
                    while (end < all.Length && all[end].isPartOfComposite)
                        end++;
                    // Any composite binding is evaluated as a 2D vector here whatever its
                    // composite type, and always in digital normalized form, whereas Unity picks
                    // the composite by its type and honors the Vector2 composite's mode parameter.
                    Consider(EvaluateComposite(all, i + 1, end), ref best, ref bestMagnitude);
                    i = end - 1;
                    continue;
                }
                foreach (var c in InputSystem.ResolveCached(binding.effectivePath))
                    Consider(c.ReadValueAsObject(), ref best, ref bestMagnitude);
            }
            return best;
        }

        static void Consider(object value, ref object best, ref float bestMagnitude)
        {
            if (value == null)
                return;
            float magnitude = InputValueConvert.Magnitude(value);
            if (best == null || magnitude > bestMagnitude)
            {
                best = value;
                bestMagnitude = magnitude;
            }
        }

        /// <summary>A "2DVector" composite (digital, normalized) from its Up/Down/Left/Right parts.</summary>
        static object EvaluateComposite(InputBinding[] all, int start, int end)
        {
            var parts = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
            for (int i = start; i < end; i++)
            {
                string part = all[i].m_Name ?? "";
                float value;
                parts.TryGetValue(part, out value);
                foreach (var c in InputSystem.ResolveCached(all[i].effectivePath))
                {
                    float v = InputValueConvert.ToFloat(c.ReadValueAsObject());
                    if (Math.Abs(v) > Math.Abs(value))
                        value = v;
                }
                parts[part] = value;
            }
            // A part counts as pressed at a fixed 0.5 rather than at
            // s_GlobalDefaultButtonPressPoint, which Unity's button reading of each part follows;
            // up 1 with right 1 gives (1, 1), normalized to about (0.707, 0.707).
            float Part(string n) { float v; return parts.TryGetValue(n, out v) && v >= 0.5f ? 1 : 0; }
            var vector = new Vector2(Part("right") - Part("left"), Part("up") - Part("down"));
            if (vector.sqrMagnitude > 0)
                vector = vector.normalized;
            return vector;
        }

        /// <summary>What an action callback gets: the action and the phase it went into.</summary>
        public struct CallbackContext
        {
            /// <summary>
            /// Unlike Unity's CallbackContext, this one carries only the action and whether the
            /// phase is Performed, with no ReadValue, started, canceled, phase or control member.
            /// </summary>
            internal InputAction m_Action;
            internal InputActionPhase m_Phase;

            internal CallbackContext(InputAction action, InputActionPhase phase)
            {
                m_Action = action;
                m_Phase = phase;
            }

            public InputAction action { get { return m_Action; } }
            public bool performed { get { return m_Phase == InputActionPhase.Performed; } }
        }
    }
}
