// Stand-in for TextMesh Pro (TMPro: TMP_Text, TextMeshProUGUI, TMP_InputField): texts kept as values, nothing rendered; TypeText() is the host's user typing.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";

        /// <summary>The text as set (TMP stores null as is).</summary>
        public virtual string text { get { return m_text; } set { m_text = value; } }

        /// <summary>The alpha of the text colour.</summary>
        public float alpha
        {
            get { return color.a; }
            set { var c = color; c.a = value; color = c; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected TMP_Text m_TextComponent;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] protected string m_Text = string.Empty;

        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        /// <summary>null becomes "", as in TMP.</summary>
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
        /// Stand-in only: the host's user typing. When the field is active the text is replaced,
        /// then onEndEdit(text) fires. Returns whether the user could type.
        /// </summary>
        public bool TypeText(string value)
        {
            if (!IsActive()) return false;
            text = value;
            m_OnEndEdit.Invoke(m_Text);
            return true;
        }
    }
}
