// Stand-in for UnityEngine.EventSystems' event data (BaseEventData, PointerEventData, RaycastResult, UIBehaviour) - plain data, no engine.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of every uGUI component (Unity: UIBehaviour : MonoBehaviour). Declares no Unity messages.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            position = Vector2.zero;
            delta = Vector2.zero;
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    /// <summary>One hit of EventSystem.RaycastAll.</summary>
    public struct RaycastResult
    {
        private GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
    }
}
