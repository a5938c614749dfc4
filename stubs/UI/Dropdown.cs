// Stand-in for UnityEngine.UI.Dropdown: an option list and a value whose change fires onValueChanged(int), as in Unity; no popup is shown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;

            public string text { get { return m_Text; } set { m_Text = value; } }

            public OptionData(string text) { this.text = text; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private int m_Value;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        /// <summary>The live option list.</summary>
        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>
        /// As Unity (play mode): setting the current value or setting any value while there are no
        /// options does nothing; otherwise the value is clamped to the options and onValueChanged(int) fires.
        /// </summary>
        public int value { get { return m_Value; } set { Set(value); } }

        private void Set(int value)
        {
            if (value == m_Value || options.Count == 0) return;
            m_Value = Mathf.Clamp(value, 0, options.Count - 1);
            m_OnValueChanged.Invoke(m_Value);
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
        }

        public void AddOptions(List<string> options)
        {
            for (int i = 0; i < options.Count; i++)
                this.options.Add(new OptionData(options[i]));
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        /// <summary>Stand-in only: the host's user pick of the option at index (via value, so it fires only on a change). False when not active or out of range.</summary>
        public bool Choose(int index)
        {
            if (!IsActive() || index < 0 || index >= options.Count) return false;
            value = index;
            return true;
        }

        /// <summary>Stand-in only: the host's user pick of the first option with this text. False when there is none or the dropdown is not active.</summary>
        public bool Choose(string optionText)
        {
            int index = options.FindIndex(o => o != null && o.text == optionText);
            return index >= 0 && Choose(index);
        }
    }
}
