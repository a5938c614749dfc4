// Stand-in for UnityEngine.Canvas: a Behaviour whose enabled flag says whether its UI is shown; nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private int m_SortingOrder;

        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }
}
