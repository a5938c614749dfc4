// Stand-in for UnityEngine.InputSystem.UI.InputSystemUIInputModule: a placeholder component (the host drives UI events directly).
namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule : MonoBehaviour
    {
        [SerializeField] internal InputActionAsset m_ActionsAsset;

        public InputActionAsset actionsAsset { get { return m_ActionsAsset; } set { m_ActionsAsset = value; } }
    }
}
