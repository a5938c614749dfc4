// Stand-in for UnityEngine.InputSystem.InputAction (with CallbackContext, InputActionType, InputActionPhase): values from bindings, phases and callbacks each InputSystem.Update.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough,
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
    public sealed class InputAction : ICloneable, IDisposable
    {
        [SerializeField] internal string m_Name;
        [SerializeField] internal InputActionType m_Type;
        [SerializeField] internal string m_ExpectedControlType;
        [SerializeField] internal string m_Id;
        [SerializeField] internal string m_Processors;
        [SerializeField] internal string m_Interactions;
        [SerializeField] internal InputBinding[] m_Bindings = Array.Empty<InputBinding>();

        [NonSerialized] internal InputActionMap m_ActionMap;
        [NonSerialized] internal bool m_Enabled;
        [NonSerialized] internal InputActionPhase m_Phase = InputActionPhase.Disabled;
        [NonSerialized] internal object m_Value;
        [NonSerialized] internal float m_Magnitude;
        [NonSerialized] internal InputControl m_ActiveControl;
        [NonSerialized] internal bool m_SuppressUntilReleased;
        [NonSerialized] internal bool m_HasHostValue;
        [NonSerialized] internal object m_HostValue;
        [NonSerialized] internal int m_LastPerformedUpdate = -1;
        [NonSerialized] internal int m_LastPressedUpdate = -1;
        [NonSerialized] internal int m_LastReleasedUpdate = -1;
        [NonSerialized] internal double m_StartTime;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction()
        {
            m_Id = Guid.NewGuid().ToString();
        }

        public InputAction(string name = null, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
        {
            m_Name = name;
            m_Type = type;
            m_Interactions = interactions;
            m_Processors = processors;
            m_ExpectedControlType = expectedControlType;
            m_Id = Guid.NewGuid().ToString();
            if (binding != null)
                this.AddBinding(binding);
        }

        public string name { get { return m_Name; } }
        public InputActionType type { get { return m_Type; } }
        public Guid id
        {
            get
            {
                if (string.IsNullOrEmpty(m_Id))
                    m_Id = Guid.NewGuid().ToString();
                return new Guid(m_Id);
            }
        }
        public string expectedControlType { get { return m_ExpectedControlType; } set { m_ExpectedControlType = value; } }
        public string processors { get { return m_Processors; } }
        public string interactions { get { return m_Interactions; } }
        public InputActionMap actionMap { get { return m_ActionMap; } }
        public ReadOnlyArray<InputBinding> bindings { get { return new ReadOnlyArray<InputBinding>(m_Bindings ?? Array.Empty<InputBinding>()); } }
        public bool enabled { get { return m_Enabled; } }
        public InputActionPhase phase { get { return m_Phase; } }
        public InputControl activeControl { get { return m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed ? m_ActiveControl : null; } }
        public Type activeValueType { get { return m_Value?.GetType(); } }
        public bool triggered { get { return WasPerformedThisFrame(); } }
        public bool inProgress { get { return IsInProgress(); } }

        /// <summary>Every control the bindings name (composite parts included).</summary>
        public ReadOnlyArray<InputControl> controls
        {
            get
            {
                var list = new List<InputControl>();
                foreach (var b in m_Bindings ?? Array.Empty<InputBinding>())
                {
                    if (b.isComposite)
                        continue;
                    foreach (var c in InputSystem.ResolveCached(b.effectivePath))
                        if (!list.Contains(c))
                            list.Add(c);
                }
                return new ReadOnlyArray<InputControl>(list.ToArray());
            }
        }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return InputValueConvert.Convert<TValue>(m_Value);
        }

        public object ReadValueAsObject() { return m_Value; }

        public bool IsPressed() { return m_Enabled && m_Magnitude >= ButtonControl.s_GlobalDefaultButtonPressPoint; }
        public bool IsInProgress() { return m_Phase == InputActionPhase.Started || m_Phase == InputActionPhase.Performed; }
        public bool WasPressedThisFrame() { return m_Enabled && m_LastPressedUpdate == InputSystem.s_UpdateCount; }
        public bool WasReleasedThisFrame() { return m_LastReleasedUpdate == InputSystem.s_UpdateCount; }
        public bool WasPerformedThisFrame() { return m_Enabled && m_LastPerformedUpdate == InputSystem.s_UpdateCount; }

        public void Enable()
        {
            if (m_Enabled)
                return;
            m_Enabled = true;
            m_Phase = InputActionPhase.Waiting;
            m_Value = null;
            m_Magnitude = 0;
            m_ActiveControl = null;
            // As in Unity, buttons do no initial state check: a key already held when the action
            // is enabled does not trigger it until it is released and pressed again.
            m_SuppressUntilReleased = m_Type != InputActionType.Value && InputValueConvert.Magnitude(ComputeValue(out _)) > 0;
            InputSystem.s_EnabledActions.Add(this);
        }

        public void Disable()
        {
            if (!m_Enabled)
                return;
            if (IsInProgress())
            {
                m_Value = ZeroLike(m_Value);
                m_Magnitude = 0;
                Fire(InputActionPhase.Canceled);
            }
            m_Enabled = false;
            m_Phase = InputActionPhase.Disabled;
            m_Value = null;
            m_Magnitude = 0;
            m_ActiveControl = null;
            InputSystem.s_EnabledActions.Remove(this);
        }

        /// <summary>Stand-in (host): the action reads this value (float or Vector2) instead of its bindings until ClearHostValue.</summary>
        public void SetHostValue(float value) { m_HasHostValue = true; m_HostValue = value; }

        /// <summary>Stand-in (host): the action reads this vector instead of its bindings until ClearHostValue.</summary>
        public void SetHostValue(Vector2 value) { m_HasHostValue = true; m_HostValue = value; }

        /// <summary>Stand-in (host): the action reads its bindings again.</summary>
        public void ClearHostValue() { m_HasHostValue = false; m_HostValue = null; }

        public InputAction Clone()
        {
            var clone = new InputAction(m_Name, m_Type, null, m_Interactions, m_Processors, m_ExpectedControlType);
            clone.m_Bindings = (InputBinding[])(m_Bindings ?? Array.Empty<InputBinding>()).Clone();
            return clone;
        }

        object ICloneable.Clone() { return Clone(); }

        public void Dispose() { Disable(); }

        public override string ToString()
        {
            string text = m_ActionMap != null ? m_ActionMap.name + "/" + m_Name : m_Name ?? "<Unnamed>";
            var paths = new List<string>();
            foreach (var b in m_Bindings ?? Array.Empty<InputBinding>())
                if (!b.isComposite && !string.IsNullOrEmpty(b.effectivePath))
                    paths.Add(b.effectivePath);
            return paths.Count > 0 ? text + "[" + string.Join(",", paths) + "]" : text;
        }

        internal void AddBindingInternal(InputBinding binding)
        {
            if (string.IsNullOrEmpty(binding.m_Id))
                binding.m_Id = Guid.NewGuid().ToString();
            if (binding.m_Action == null)
                binding.m_Action = m_Name;
            var list = new List<InputBinding>(m_Bindings ?? Array.Empty<InputBinding>());
            list.Add(binding);
            m_Bindings = list.ToArray();
        }

        // ---- evaluation (InputSystem.Update) ----

        /// <summary>Recomputes the value from the bindings and moves through the phases, firing callbacks.</summary>
        internal void Process()
        {
            object value = ComputeValue(out InputControl control);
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
            if (magnitude >= pressPoint && m_Magnitude < pressPoint)
                m_LastPressedUpdate = InputSystem.s_UpdateCount;
            if (magnitude < pressPoint && m_Magnitude >= pressPoint)
                m_LastReleasedUpdate = InputSystem.s_UpdateCount;

            object previous = m_Value;
            m_Value = value;
            m_Magnitude = magnitude;
            if (control != null)
                m_ActiveControl = control;

            switch (m_Type)
            {
                case InputActionType.Value:
                    if (magnitude > 0)
                    {
                        if (m_Phase == InputActionPhase.Waiting)
                        {
                            m_StartTime = InputSystem.CurrentTime;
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
                    {
                        m_StartTime = InputSystem.CurrentTime;
                        Fire(InputActionPhase.Started);
                    }
                    if (m_Enabled && m_Phase == InputActionPhase.Started && magnitude >= pressPoint)
                        Fire(InputActionPhase.Performed, InputActionPhase.Performed);
                    if (m_Enabled && ((m_Phase == InputActionPhase.Performed && magnitude < pressPoint * 0.75f)
                        || (m_Phase == InputActionPhase.Started && magnitude <= 0)))
                        Fire(InputActionPhase.Canceled);
                    break;

                case InputActionType.PassThrough:
                    if (!InputValueConvert.ValuesEqual(previous, value) && !(previous == null && magnitude <= 0))
                        Fire(InputActionPhase.Performed, InputActionPhase.Performed);
                    break;
            }
        }

        void Fire(InputActionPhase phase, InputActionPhase phaseAfter = InputActionPhase.Waiting)
        {
            m_Phase = phase;
            if (phase == InputActionPhase.Performed)
                m_LastPerformedUpdate = InputSystem.s_UpdateCount;
            var context = new CallbackContext(this, phase, m_Value, m_ActiveControl, InputSystem.CurrentTime, m_StartTime);
            Action<CallbackContext> handlers = phase == InputActionPhase.Started ? started : phase == InputActionPhase.Performed ? performed : canceled;
            InputSystem.InvokeSafely(handlers, context, this, phase);
            if (m_ActionMap != null)
                m_ActionMap.NotifyActionTriggered(context);
            PlayerInput.DispatchAction(context);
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

        /// <summary>The value of the most actuated binding (composites give one value from their parts).</summary>
        internal object ComputeValue(out InputControl control)
        {
            control = null;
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
                    object compositeValue = EvaluateComposite(binding, all, i + 1, end, out InputControl compositeControl);
                    compositeValue = ApplyProcessors(ApplyProcessors(compositeValue, binding.m_Processors), m_Processors);
                    Consider(compositeValue, compositeControl, ref best, ref bestMagnitude, ref control);
                    i = end - 1;
                    continue;
                }
                foreach (var c in InputSystem.ResolveCached(binding.effectivePath))
                {
                    object v = c.ReadValueAsObject();
                    if (v is LowLevel.TouchState touch)
                        v = touch.pressure;
                    v = ApplyProcessors(ApplyProcessors(v, binding.m_Processors), m_Processors);
                    Consider(v, c, ref best, ref bestMagnitude, ref control);
                }
            }
            return best;
        }

        static void Consider(object value, InputControl c, ref object best, ref float bestMagnitude, ref InputControl control)
        {
            if (value == null)
                return;
            float magnitude = InputValueConvert.Magnitude(value);
            if (best == null || magnitude > bestMagnitude)
            {
                best = value;
                bestMagnitude = magnitude;
                control = c;
            }
        }

        static object EvaluateComposite(InputBinding composite, InputBinding[] all, int start, int end, out InputControl control)
        {
            control = null;
            float bestPart = 0f;
            var parts = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
            for (int i = start; i < end; i++)
            {
                string part = all[i].m_Name ?? "";
                float value;
                parts.TryGetValue(part, out value);
                foreach (var c in InputSystem.ResolveCached(all[i].effectivePath))
                {
                    float v = InputValueConvert.ToFloat(ApplyProcessors(c.ReadValueAsObject(), all[i].m_Processors));
                    if (Math.Abs(v) > Math.Abs(value))
                        value = v;
                    if (Math.Abs(v) > bestPart)
                    {
                        bestPart = Math.Abs(v);
                        control = c;
                    }
                }
                parts[part] = value;
            }
            var parameters = ParseParameters(composite.effectivePath, out string compositeName);
            float Part(string n) { float v; return parts.TryGetValue(n, out v) ? v : 0f; }
            switch (compositeName.ToLowerInvariant())
            {
                case "2dvector":
                case "dpad":
                {
                    // Mode: 0 = DigitalNormalized (default), 1 = Digital, 2 = Analog.
                    int mode = (int)GetParameter(parameters, "mode", 0);
                    float up = Part("up"), down = Part("down"), left = Part("left"), right = Part("right");
                    if (mode != 2)
                    {
                        up = up >= 0.5f ? 1 : 0; down = down >= 0.5f ? 1 : 0;
                        left = left >= 0.5f ? 1 : 0; right = right >= 0.5f ? 1 : 0;
                    }
                    var v = new Vector2(right - left, up - down);
                    if (mode == 0 && v.sqrMagnitude > 0)
                        v = v.normalized;
                    return v;
                }
                case "1daxis":
                case "axis":
                {
                    float min = GetParameter(parameters, "minValue", -1), max = GetParameter(parameters, "maxValue", 1);
                    float negative = Part("negative"), positive = Part("positive");
                    bool n = negative >= 0.5f, p = positive >= 0.5f;
                    if (n == p)
                        return 0f;
                    return n ? min * negative : max * positive;
                }
                case "buttonwithonemodifier":
                case "onemodifier":
                {
                    float main = parts.ContainsKey("button") ? Part("button") : Part("binding");
                    return Part("modifier") >= 0.5f ? main : 0f;
                }
                case "buttonwithtwomodifiers":
                case "twomodifiers":
                {
                    float main = parts.ContainsKey("button") ? Part("button") : Part("binding");
                    return Part("modifier1") >= 0.5f && Part("modifier2") >= 0.5f ? main : 0f;
                }
            }
            return null;
        }

        static Dictionary<string, string> ParseParameters(string text, out string head)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            head = text ?? "";
            int open = head.IndexOf('(');
            if (open < 0)
                return result;
            string inner = head.Substring(open + 1).TrimEnd(')');
            head = head.Substring(0, open).Trim();
            foreach (var pair in inner.Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    result[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
            return result;
        }

        static float GetParameter(Dictionary<string, string> parameters, string key, float fallback)
        {
            string s;
            if (!parameters.TryGetValue(key, out s))
                return fallback;
            if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) return 1;
            if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) return 0;
            float f;
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : fallback;
        }

        /// <summary>The processors Unity ships that change values plainly: invert, scale, normalize, clamp.</summary>
        internal static object ApplyProcessors(object value, string processors)
        {
            if (value == null || string.IsNullOrEmpty(processors))
                return value;
            foreach (var entry in processors.Split(';'))
            {
                if (string.IsNullOrWhiteSpace(entry))
                    continue;
                var parameters = ParseParameters(entry.Trim(), out string processor);
                switch (processor.ToLowerInvariant())
                {
                    case "invert":
                        if (value is float f) value = -f;
                        else if (value is Vector2 v0) value = -v0;
                        break;
                    case "invertvector2":
                        if (value is Vector2 v1)
                            value = new Vector2(GetParameter(parameters, "invertX", 1) != 0 ? -v1.x : v1.x, GetParameter(parameters, "invertY", 1) != 0 ? -v1.y : v1.y);
                        break;
                    case "scale":
                        if (value is float f2) value = f2 * GetParameter(parameters, "factor", 1);
                        break;
                    case "scalevector2":
                        if (value is Vector2 v2)
                            value = new Vector2(v2.x * GetParameter(parameters, "x", 1), v2.y * GetParameter(parameters, "y", 1));
                        break;
                    case "normalizevector2":
                        if (value is Vector2 v3) value = v3.normalized;
                        break;
                    case "clamp":
                        if (value is float f3)
                            value = Math.Max(GetParameter(parameters, "min", 0), Math.Min(GetParameter(parameters, "max", 0), f3));
                        break;
                }
            }
            return value;
        }

        /// <summary>What an action callback gets: the action, the phase it went into and its value then.</summary>
        public struct CallbackContext
        {
            internal InputAction m_Action;
            internal InputActionPhase m_Phase;
            internal object m_Value;
            internal InputControl m_Control;
            internal double m_Time;
            internal double m_StartTime;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value, InputControl control, double time, double startTime)
            {
                m_Action = action;
                m_Phase = phase;
                m_Value = value;
                m_Control = control;
                m_Time = time;
                m_StartTime = startTime;
            }

            public InputAction action { get { return m_Action; } }
            public InputActionPhase phase { get { return m_Phase; } }
            public bool started { get { return m_Phase == InputActionPhase.Started; } }
            public bool performed { get { return m_Phase == InputActionPhase.Performed; } }
            public bool canceled { get { return m_Phase == InputActionPhase.Canceled; } }
            public InputControl control { get { return m_Control; } }
            public double time { get { return m_Time; } }
            public double startTime { get { return m_StartTime; } }
            public double duration { get { return m_Time - m_StartTime; } }
            public Type valueType { get { return m_Value?.GetType(); } }

            public TValue ReadValue<TValue>() where TValue : struct { return InputValueConvert.Convert<TValue>(m_Value); }

            public object ReadValueAsObject() { return m_Value; }

            public bool ReadValueAsButton() { return InputValueConvert.Magnitude(m_Value) >= ButtonControl.s_GlobalDefaultButtonPressPoint; }

            public override string ToString()
            {
                return "{ action=" + m_Action + " phase=" + m_Phase + " time=" + m_Time + " control=" + m_Control + " value=" + m_Value + " }";
            }
        }
    }
}
