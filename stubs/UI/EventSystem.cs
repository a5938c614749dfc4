// Stand-in for UnityEngine.EventSystems.EventSystem and its input modules: no real raycasting; the host says which UI objects are under the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        /// <summary>
        /// Stand-in only: the UI objects under the pointer, topmost first, as the host sets them
        /// (there is no layout to raycast against). RaycastAll returns those of them that are
        /// alive and active in the hierarchy; empty means the pointer is over the world.
        /// </summary>
        public static readonly List<GameObject> PointerOverObjects = new List<GameObject>();

        /// <summary>The first enabled EventSystem (as in Unity); null when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(e => e == null || !e.isActiveAndEnabled);
                if (m_EventSystems.Count > 0) return m_EventSystems[0];
                // Fallback when OnEnable has not run yet (e.g. a component added to an inactive object later activated).
                var found = FindObjectOfType<EventSystem>();
                if (found != null && found.isActiveAndEnabled)
                {
                    m_EventSystems.Add(found);
                    return found;
                }
                return null;
            }
            set
            {
                int index = m_EventSystems.IndexOf(value);
                if (index > 0)
                {
                    m_EventSystems.RemoveAt(index);
                    m_EventSystems.Insert(0, value);
                }
                else if (index < 0 && value != null)
                {
                    m_EventSystems.Insert(0, value);
                }
            }
        }

        [SerializeField] private GameObject m_FirstSelected;
        [SerializeField] private bool m_sendNavigationEvents = true;
        [SerializeField] private int m_DragThreshold = 10;

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
        public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
        public bool alreadySelecting { get { return m_SelectionGuard; } }
        public bool isFocused { get { return true; } }

        public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }
            if (m_CurrentSelected != null)
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            if (m_CurrentSelected != null)
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        /// <summary>
        /// Fills raycastResults (cleared first, as in Unity) with the host-set PointerOverObjects that
        /// are alive and active in the hierarchy, topmost first.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            int i = 0;
            foreach (var go in PointerOverObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                var result = new RaycastResult
                {
                    gameObject = go,
                    distance = 0f,
                    index = i,
                    depth = PointerOverObjects.Count - i,
                    screenPosition = eventData != null ? eventData.position : Vector2.zero,
                    worldPosition = go.transform.position,
                    worldNormal = Vector3.back,
                };
                raycastResults.Add(result);
                i++;
            }
        }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId)
        {
            foreach (var go in PointerOverObjects)
                if (go != null && go.activeInHierarchy) return true;
            return false;
        }

        protected virtual void OnEnable()
        {
            if (!m_EventSystems.Contains(this)) m_EventSystems.Add(this);
        }

        protected virtual void OnDisable()
        {
            m_EventSystems.Remove(this);
        }
    }

    /// <summary>Unity's input module base; the stand-in processes nothing (the host fires events itself).</summary>
    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
        public virtual void Process() { }
        public virtual bool IsModuleSupported() { return true; }
        public virtual bool ShouldActivateModule() { return enabled && gameObject.activeInHierarchy; }
        public virtual void ActivateModule() { }
        public virtual void DeactivateModule() { }
        public virtual void UpdateModule() { }
        public virtual bool IsPointerOverGameObject(int pointerId) { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(pointerId); }
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
        public const int kMouseMiddleId = -3;
        public const int kFakeTouchesId = -4;
    }

    public class StandaloneInputModule : PointerInputModule
    {
        [SerializeField] private string m_HorizontalAxis = "Horizontal";
        [SerializeField] private string m_VerticalAxis = "Vertical";
        [SerializeField] private string m_SubmitButton = "Submit";
        [SerializeField] private string m_CancelButton = "Cancel";
        public string horizontalAxis { get { return m_HorizontalAxis; } set { m_HorizontalAxis = value; } }
        public string verticalAxis { get { return m_VerticalAxis; } set { m_VerticalAxis = value; } }
        public string submitButton { get { return m_SubmitButton; } set { m_SubmitButton = value; } }
        public string cancelButton { get { return m_CancelButton; } set { m_CancelButton = value; } }
    }
}
