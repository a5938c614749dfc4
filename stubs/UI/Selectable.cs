// Stand-in for UnityEngine.UI's controls (Selectable, Button, Toggle, Slider, Scrollbar, ScrollRect): plain values whose UnityEvents fire as in Unity; Click() is the host's user click.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private Graphic m_TargetGraphic;

        /// <summary>The graphic tinted on state changes; when none is set, the Graphic on this GameObject (as Unity's Awake picks it).</summary>
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null && gameObject != null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; }
        }

        public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>
        /// Stand-in only: the host's user click. Invokes onClick when the button is active
        /// (as Unity's Press); returns whether it did.
        /// </summary>
        public bool Click()
        {
            if (!IsActive()) return false;
            m_OnClick.Invoke();
            return true;
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Click(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a different value fires onValueChanged(bool), as in Unity.</summary>
        public bool isOn { get { return m_IsOn; } set { Set(value); } }

        private void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            onValueChanged.Invoke(m_IsOn);
        }

        /// <summary>Stand-in only: the host's user click; flips isOn when active. Returns whether it did.</summary>
        public bool Click()
        {
            if (!IsActive()) return false;
            isOn = !isOn;
            return true;
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Click(); }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers = false;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>Changing a bound re-clamps the value (firing onValueChanged if it changes), as in Unity.</summary>
        public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); } } }

        /// <summary>Clamped to minValue..maxValue (rounded when wholeNumbers); a change fires onValueChanged(float).</summary>
        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers) newValue = Mathf.Round(newValue);
            return newValue;
        }

        protected virtual void Set(float input)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Size = 0.2f;

        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private RectTransform m_Viewport;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
    }
}
