// Stand-in for UnityEngine.UI.InputField (and the base it shares with TMPro's TMP_InputField): a text shown by its text component; TypeText() is the host's user typing (then onEndEdit).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Stand-in only: what InputField and TMP_InputField share.</summary>
    public abstract class TextInput<TLabel> : Selectable where TLabel : Graphic
    {
        [Serializable]
        public class EndEditEvent : UnityEvent<string> { }

        [SerializeField] protected TLabel m_TextComponent;
        [SerializeField] private EndEditEvent m_OnDidEndEdit = new EndEditEvent();
        [SerializeField] protected string m_Text = string.Empty;

        public TLabel textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }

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
            if (m_TextComponent is Text t) t.text = m_Text;
            if (m_TextComponent is TMPro.TMP_Text tmp) tmp.text = m_Text;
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

    public class InputField : TextInput<Text> { }
}
