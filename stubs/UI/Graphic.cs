// Stand-in for UnityEngine.UI's graphics (Graphic, Image, Text): they keep their colour, sprite and text; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;

        /// <summary>null is stored as "" (as in Unity).</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
    }
}
