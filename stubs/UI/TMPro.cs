// Stand-in for TextMesh Pro (TMPro: TMP_Text, TextMeshProUGUI, TMP_InputField): texts kept as values, nothing rendered; TypeText() is the host's user typing.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected bool m_isRichText = true;
        [SerializeField] protected bool m_enableAutoSizing;

        /// <summary>The text as set (TMP stores null as is).</summary>
        public virtual string text { get { return m_text; } set { m_text = value; } }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public bool richText { get { return m_isRichText; } set { m_isRichText = value; } }
        public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; } }

        /// <summary>The alpha of the text colour.</summary>
        public float alpha
        {
            get { return color.a; }
            set { var c = color; c.a = value; color = c; }
        }

        public void SetText(string sourceText) { text = sourceText; }
        public void SetText(string sourceText, bool syncTextInputBox) { text = sourceText; }
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Selectable, ISubmitHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class SelectionEvent : UnityEvent<string> { }

        [SerializeField] protected TMP_Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected int m_CharacterLimit = 0;
        [SerializeField] protected bool m_ReadOnly = false;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();
        [SerializeField] private SelectionEvent m_OnSelect = new SelectionEvent();
        [SerializeField] private SelectionEvent m_OnDeselect = new SelectionEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
        public bool isFocused { get { return false; } }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public SubmitEvent onSubmit { get { return m_OnSubmit; } set { m_OnSubmit = value; } }
        public SelectionEvent onSelect { get { return m_OnSelect; } set { m_OnSelect = value; } }
        public SelectionEvent onDeselect { get { return m_OnDeselect; } set { m_OnDeselect = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Setting a different text fires onValueChanged(string), as in TMP (null becomes "").</summary>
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
        /// read-only: onSelect(text), the text replaced (onValueChanged fires on a change), then with
        /// submit (Enter) onSubmit(text); always onEndEdit(text) and onDeselect(text). Returns whether
        /// the user could type.
        /// </summary>
        public bool TypeText(string value, bool submit = true)
        {
            if (!IsActive() || !IsInteractable() || m_ReadOnly) return false;
            m_OnSelect.Invoke(m_Text);
            text = value;
            if (submit) m_OnSubmit.Invoke(m_Text);
            m_OnEndEdit.Invoke(m_Text);
            m_OnDeselect.Invoke(m_Text);
            return true;
        }

        /// <summary>Stand-in only: ends an edit without typing (focus lost): fires onEndEdit(text).</summary>
        public void EndEdit() { m_OnEndEdit.Invoke(m_Text); }

        public void ActivateInputField() { }
        public void DeactivateInputField(bool clearSelection = false) { }
        public void ForceLabelUpdate() { UpdateLabel(); }

        public virtual void OnSubmit(BaseEventData eventData) { }
    }
}
