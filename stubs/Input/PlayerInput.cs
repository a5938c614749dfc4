// Stand-in for UnityEngine.InputSystem.PlayerInput: enables its actions asset and invokes the ActionEvents (UnityEvents) wired to its actions.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum PlayerNotifications
    {
        InvokeUnityEvents,
    }

    public class PlayerInput : MonoBehaviour
    {
        internal static readonly List<PlayerInput> s_AllActivePlayers = new List<PlayerInput>();

        [SerializeField] internal InputActionAsset m_Actions;
        [SerializeField] internal PlayerNotifications m_NotificationBehavior = PlayerNotifications.InvokeUnityEvents;
        [SerializeField] internal List<ActionEvent> m_ActionEvents = new List<ActionEvent>();
        [SerializeField] internal string m_DefaultControlScheme = "Keyboard&Mouse";
        [SerializeField] internal string m_DefaultActionMap;

        [NonSerialized] InputActionMap m_CurrentActionMap;
        [NonSerialized] bool m_InputActive;
        [NonSerialized] bool m_WholeAssetActive;
        [NonSerialized] bool m_Registered;

        /// <summary>The actions asset; a copy made by Instantiate shares it. Setting it while enabled switches which actions are enabled.</summary>
        public InputActionAsset actions
        {
            get { return m_Actions; }
            set
            {
                if (ReferenceEquals(m_Actions, value))
                    return;
                if (m_InputActive)
                    DeactivateInput();
                m_Actions = value;
                m_CurrentActionMap = null;
                if (m_Registered && m_Actions != null)
                    ActivateInput();
            }
        }

        /// <summary>Always "Keyboard&amp;Mouse" (the stand-in has no gamepad).</summary>
        public string currentControlScheme { get { return m_DefaultControlScheme; } }

        public string defaultActionMap { get { return m_DefaultActionMap; } set { m_DefaultActionMap = value; } }

        public PlayerNotifications notificationBehavior { get { return m_NotificationBehavior; } set { m_NotificationBehavior = value; } }

        /// <summary>The UnityEvents invoked for the actions (started, performed and canceled), one per action.</summary>
        public List<ActionEvent> actionEvents
        {
            get { return m_ActionEvents; }
            set { m_ActionEvents = value ?? new List<ActionEvent>(); }
        }

        /// <summary>The enabled PlayerInputs, in the order they were enabled.</summary>
        public static ReadOnlyArray<PlayerInput> all { get { return new ReadOnlyArray<PlayerInput>(Live().ToArray()); } }

        static List<PlayerInput> Live()
        {
            s_AllActivePlayers.RemoveAll(p => p == null);
            return s_AllActivePlayers;
        }

        /// <summary>Enables the default action map, or the whole asset when no default map is named.</summary>
        public void ActivateInput()
        {
            if (m_Actions == null)
                return;
            m_InputActive = true;
            if (m_CurrentActionMap == null && !string.IsNullOrEmpty(m_DefaultActionMap))
                m_CurrentActionMap = m_Actions.FindActionMap(m_DefaultActionMap);
            if (m_CurrentActionMap != null)
            {
                m_WholeAssetActive = false;
                m_CurrentActionMap.Enable();
            }
            else
            {
                m_WholeAssetActive = true;
                m_Actions.Enable();
            }
        }

        public void DeactivateInput()
        {
            DisableOwnActions();
            m_WholeAssetActive = false;
            m_InputActive = false;
        }

        /// <summary>
        /// Disables the actions this player enabled, except those another active PlayerInput
        /// sharing the asset still uses (a copy made by Instantiate shares the asset, where Unity
        /// would give it a duplicate: destroying the copy must not switch off the original's input).
        /// </summary>
        void DisableOwnActions()
        {
            if (m_Actions == null || !m_InputActive)
                return;
            IEnumerable<InputAction> actionsToDisable = m_WholeAssetActive ? (IEnumerable<InputAction>)m_Actions : m_CurrentActionMap;
            if (actionsToDisable == null)
                return;
            foreach (var action in new List<InputAction>(actionsToDisable))
            {
                if (!UsedByAnotherPlayer(action))
                    action.Disable();
            }
        }

        bool UsedByAnotherPlayer(InputAction action)
        {
            foreach (var player in Live())
            {
                if (player == this || !player.m_InputActive || !player.isActiveAndEnabled || player.m_Actions != m_Actions)
                    continue;
                if (player.m_WholeAssetActive || player.m_CurrentActionMap == action.actionMap)
                    return true;
            }
            return false;
        }

        void OnEnable()
        {
            if (!s_AllActivePlayers.Contains(this))
                s_AllActivePlayers.Add(this);
            m_Registered = true;
            ActivateInput();
        }

        void OnDisable()
        {
            s_AllActivePlayers.Remove(this);
            m_Registered = false;
            DeactivateInput();
        }

        /// <summary>Called by the actions when they change phase: hands the callback to every PlayerInput that owns the action.</summary>
        internal static void DispatchAction(InputAction.CallbackContext context)
        {
            var action = context.action;
            if (action == null || s_AllActivePlayers.Count == 0)
                return;
            foreach (var player in Live().ToArray())
            {
                if (player == null || !player.m_InputActive || !player.isActiveAndEnabled || player.m_Actions == null || !player.m_Actions.Contains(action))
                    continue;
                foreach (var actionEvent in player.m_ActionEvents.ToArray())
                {
                    if (actionEvent != null && actionEvent.Matches(action))
                        actionEvent.Invoke(context);
                }
            }
        }

        /// <summary>The UnityEvent of one action; the host wires it with AddPersistentListener(target, "MethodName").</summary>
        [Serializable]
        public class ActionEvent : UnityEvent<InputAction.CallbackContext>
        {
            [SerializeField] string m_ActionId;

            public ActionEvent()
            {
            }

            public ActionEvent(InputAction action)
            {
                if (action == null)
                    throw new ArgumentNullException(nameof(action));
                m_ActionId = action.id.ToString();
            }

            internal bool Matches(InputAction action)
            {
                return Guid.TryParse(m_ActionId, out var guid) && guid == action.id;
            }
        }
    }
}
