// Stand-in for UnityEngine.UI.InputField: a text whose change fires onValueChanged(string); TypeText() is the host's user typing (then onSubmit and onEndEdit).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, ISubmitHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class EndEditEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] private int m_CharacterLimit = 0;
        [SerializeField] private bool m_ReadOnly = false;
        [SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();
        [SerializeField] private EndEditEvent m_OnDidEndEdit = new EndEditEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
        public bool isFocused { get { return false; } }

        public SubmitEvent onSubmit { get { return m_OnSubmit; } set { m_OnSubmit = value; } }
        public EndEditEvent onEndEdit { get { return m_OnDidEndEdit; } set { m_OnDidEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Setting a different text fires onValueChanged(string), as in Unity (null becomes "").</summary>
        public string text { get { return m_Text; } set { SetText(value, true); } }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        protected void SetText(string value, bool sendCallback)
        {
            if (value == null) value = "";
            value = value.Replace("\0", string.Empty);
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            UpdateLabel();
            if (sendCallback) m_OnValueChanged.Invoke(m_Text);
        }

        protected void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        /// <summary>
        /// Stand-in only: the host's user typing. When the field is active, interactable and not
        /// read-only it replaces the text (onValueChanged fires on a change) and then ends the edit:
        /// with submit (Enter) onSubmit(text) then onEndEdit(text) fire; without, only onEndEdit(text)
        /// (focus lost). Returns whether the user could type.
        /// </summary>
        public bool TypeText(string value, bool submit = true)
        {
            if (!IsActive() || !IsInteractable() || m_ReadOnly) return false;
            text = value;
            if (submit) m_OnSubmit.Invoke(m_Text);
            m_OnDidEndEdit.Invoke(m_Text);
            return true;
        }

        /// <summary>Stand-in only: ends an edit without typing (focus lost): fires onEndEdit(text).</summary>
        public void EndEdit() { m_OnDidEndEdit.Invoke(m_Text); }

        public void ActivateInputField() { }
        public void DeactivateInputField() { }
        public void ForceLabelUpdate() { UpdateLabel(); }

        public virtual void OnSubmit(BaseEventData eventData) { }
    }
}
