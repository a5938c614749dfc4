// Stand-in for UnityEngine.UI.InputField: a text shown by its text component; TypeText() is the host's user typing (then onEndEdit).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class EndEditEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] private EndEditEvent m_OnDidEndEdit = new EndEditEvent();
        [SerializeField] protected string m_Text = string.Empty;

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }

        public EndEditEvent onEndEdit { get { return m_OnDidEndEdit; } set { m_OnDidEndEdit = value; } }

        /// <summary>null becomes "", as in Unity.</summary>
        public string text { get { return m_Text; } set { SetText(value); } }

        protected void SetText(string value)
        {
            if (value == null) value = "";
            value = value.Replace("\0", string.Empty);
            if (m_Text == value) return;
            m_Text = value;
            UpdateLabel();
        }

        protected void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
        }

        /// <summary>
        /// Stand-in only: the host's user typing. When the field is active it replaces the text and
        /// then ends the edit: onEndEdit(text) fires. Returns whether the user could type.
        /// </summary>
        public bool TypeText(string value)
        {
            if (!IsActive()) return false;
            text = value;
            m_OnDidEndEdit.Invoke(m_Text);
            return true;
        }
    }
}
