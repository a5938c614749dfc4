// Stand-in for TextMesh Pro (TMPro: TMP_Text, TextMeshProUGUI, TMP_InputField): texts kept as values, nothing rendered; TypeText() is the host's user typing.
using UnityEngine;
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

    public class TMP_InputField : TextInput<TMP_Text> { }
}
