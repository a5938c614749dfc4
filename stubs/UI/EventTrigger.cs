// Stand-in for UnityEngine.EventSystems.EventTrigger: a base component the game derives from; no scene uses it, so it forwards nothing.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
