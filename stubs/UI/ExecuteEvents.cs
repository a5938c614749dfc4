// Stand-in for UnityEngine.EventSystems' handler interfaces and ExecuteEvents: sends a UI event to the handlers on a GameObject, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerMoveHandler : IEventSystemHandler { void OnPointerMove(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>
    /// Sends an event to the components of a GameObject that implement the handler interface and are
    /// active and enabled, e.g. ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current),
    /// ExecuteEvents.pointerClickHandler). A handler's exception is logged, as in Unity.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if ((data as T) == null)
                throw new ArgumentException(String.Format("Invalid type: {0} passed to event expecting {1}", data.GetType(), typeof(T)));
            return data as T;
        }

        private static readonly EventFunction<IPointerMoveHandler> s_PointerMoveHandler = (h, d) => h.OnPointerMove(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IPointerExitHandler> s_PointerExitHandler = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IBeginDragHandler> s_BeginDragHandler = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IDragHandler> s_DragHandler = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
        private static readonly EventFunction<IEndDragHandler> s_EndDragHandler = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));

        public static EventFunction<IPointerMoveHandler> pointerMoveHandler { get { return s_PointerMoveHandler; } }
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return s_PointerEnterHandler; } }
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return s_PointerExitHandler; } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_PointerClickHandler; } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return s_BeginDragHandler; } }
        public static EventFunction<IDragHandler> dragHandler { get { return s_DragHandler; } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return s_EndDragHandler; } }

        private static bool ShouldSendToComponent<T>(Component component) where T : IEventSystemHandler
        {
            if (component == null || !(component is T)) return false;
            var behaviour = component as Behaviour;
            if (behaviour != null) return behaviour.isActiveAndEnabled;
            return true;
        }

        private static List<T> GetEventList<T>(GameObject go) where T : IEventSystemHandler
        {
            // A new list is made on each call, where Unity reuses one from a shared pool; the
            // handlers found and their order are the same.
            var handlers = new List<T>();
            if (go == null || !go.activeInHierarchy) return handlers;
            foreach (var component in go.GetComponents<Component>())
            {
                if (!ShouldSendToComponent<T>(component)) continue;
                handlers.Add((T)(object)component);
            }
            return handlers;
        }

        /// <summary>Calls functor on every active, enabled component of target implementing T; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = GetEventList<T>(target);
            foreach (var handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on the first object from root up its parents that can handle T; returns it or null.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            if (root == null) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                    return t.gameObject;
            }
            return null;
        }
    }
}
