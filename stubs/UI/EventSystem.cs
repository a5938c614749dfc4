// Stand-in for UnityEngine.EventSystems.EventSystem: no real raycasting; the host says which UI objects are under the pointer.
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
        }

        /// <summary>Fills raycastResults (cleared first, as in Unity) with the host-set PointerOverObjects that are alive and active in the hierarchy, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var go in PointerOverObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                raycastResults.Add(new RaycastResult { gameObject = go });
            }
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
}
