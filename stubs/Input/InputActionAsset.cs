// Stand-in for UnityEngine.InputSystem's InputActionMap, InputActionAsset, InputActionReference and InputActionSetupExtensions (actions built in code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    [Serializable]
    public sealed class InputActionMap : IEnumerable<InputAction>
    {
        [SerializeField] internal string m_Name;
        [SerializeField] internal InputAction[] m_Actions = Array.Empty<InputAction>();
        [NonSerialized] internal InputActionAsset m_Asset;

        public InputActionMap(string name)
        {
            m_Name = name;
        }

        public string name { get { return m_Name; } }

        /// <summary>
        /// Matches action names only, ignoring case. Unlike Unity, this stub finds nothing when
        /// given an action id.
        /// </summary>
        public InputAction FindAction(string actionNameOrId)
        {
            if (actionNameOrId == null)
                throw new ArgumentNullException(nameof(actionNameOrId));
            foreach (var action in m_Actions)
            {
                if (string.Equals(action.name, actionNameOrId, StringComparison.OrdinalIgnoreCase))
                    return action;
            }
            return null;
        }

        public void Enable()
        {
            foreach (var action in m_Actions)
                action.Enable();
        }

        internal void AddActionInternal(InputAction action)
        {
            if (FindAction(action.name) != null)
                throw new InvalidOperationException("Cannot add action with duplicate name '" + action.name + "' to set '" + m_Name + "'");
            var list = new List<InputAction>(m_Actions);
            list.Add(action);
            m_Actions = list.ToArray();
            action.m_ActionMap = this;
        }

        public IEnumerator<InputAction> GetEnumerator() { return ((IEnumerable<InputAction>)m_Actions).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A set of action maps; the host builds one in code (CreateInstance, AddActionMap, AddAction, AddBinding).</summary>
    public class InputActionAsset : ScriptableObject, IEnumerable<InputAction>
    {
        [SerializeField] internal InputActionMap[] m_ActionMaps = Array.Empty<InputActionMap>();

        /// <summary>An action by name ("Move"); throws KeyNotFoundException if missing.</summary>
        public InputAction this[string actionNameOrId]
        {
            get
            {
                var action = FindAction(actionNameOrId);
                if (action == null)
                    throw new KeyNotFoundException("Cannot find action '" + actionNameOrId + "' in '" + this + "'");
                return action;
            }
        }

        /// <summary>
        /// Searches the maps in order and returns the first action whose name matches. A
        /// "Map/Action" path or an id finds nothing in this stub, whereas Unity resolves both.
        /// </summary>
        public InputAction FindAction(string actionNameOrId)
        {
            if (actionNameOrId == null)
                throw new ArgumentNullException(nameof(actionNameOrId));
            foreach (var map in m_ActionMaps)
            {
                var action = map.FindAction(actionNameOrId);
                if (action != null)
                    return action;
            }
            return null;
        }

        /// <summary>
        /// Matches map names only, ignoring case. Unity's FindActionMap also accepts a map id; this
        /// stub does not.
        /// </summary>
        public InputActionMap FindActionMap(string nameOrId)
        {
            if (nameOrId == null)
                throw new ArgumentNullException(nameof(nameOrId));
            foreach (var map in m_ActionMaps)
                if (string.Equals(map.name, nameOrId, StringComparison.OrdinalIgnoreCase))
                    return map;
            return null;
        }

        public bool Contains(InputAction action)
        {
            return action != null && action.m_ActionMap != null && action.m_ActionMap.m_Asset == this;
        }

        public void Enable()
        {
            foreach (var map in m_ActionMaps)
                map.Enable();
        }

        internal void AddActionMapInternal(InputActionMap map)
        {
            if (FindActionMap(map.name) != null)
                throw new InvalidOperationException("An action map called '" + map.name + "' already exists in asset '" + name + "'");
            var list = new List<InputActionMap>(m_ActionMaps);
            list.Add(map);
            m_ActionMaps = list.ToArray();
            map.m_Asset = this;
        }

        public IEnumerator<InputAction> GetEnumerator()
        {
            foreach (var map in m_ActionMaps)
                foreach (var action in map.m_Actions)
                    yield return action;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A reference to one action (what a serialized InputActionReference field holds).</summary>
    public class InputActionReference : ScriptableObject
    {
        [NonSerialized] internal InputAction m_Action;

        public InputAction action { get { return m_Action; } }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.m_Action = action;
            return reference;
        }
    }

    public static class InputActionSetupExtensions
    {
        public static InputActionMap AddActionMap(this InputActionAsset asset, string name)
        {
            if (asset == null)
                throw new ArgumentNullException(nameof(asset));
            var map = new InputActionMap(name);
            asset.AddActionMapInternal(map);
            return map;
        }

        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = default, string binding = null,
            string expectedControlType = null)
        {
            if (map == null)
                throw new ArgumentNullException(nameof(map));
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Action must have name", nameof(name));
            var action = new InputAction { m_Name = name, m_Type = type, m_ExpectedControlType = expectedControlType };
            map.AddActionInternal(action);
            if (!string.IsNullOrEmpty(binding))
                action.AddBinding(binding);
            return action;
        }

        public static void AddBinding(this InputAction action, string path)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            action.AddBindingInternal(new InputBinding { m_Path = path });
        }

        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var binding = new InputBinding { m_Path = composite };
            binding.isComposite = true;
            action.AddBindingInternal(binding);
            return new CompositeSyntax(action, action.m_Bindings.Length - 1);
        }

        public struct CompositeSyntax
        {
            readonly InputAction m_Action;
            readonly int m_BindingIndex;

            internal CompositeSyntax(InputAction action, int bindingIndex)
            {
                m_Action = action;
                m_BindingIndex = bindingIndex;
            }

            /// <summary>Adds a part ("Up", "Down", "Left", "Right") bound to a control path.</summary>
            public CompositeSyntax With(string name, string binding)
            {
                var part = new InputBinding { m_Path = binding, m_Name = name };
                part.isPartOfComposite = true;
                // Parts go right after the composite and its earlier parts.
                var list = new List<InputBinding>(m_Action.m_Bindings);
                int insertAt = m_BindingIndex + 1;
                while (insertAt < list.Count && list[insertAt].isPartOfComposite)
                    insertAt++;
                list.Insert(insertAt, part);
                m_Action.m_Bindings = list.ToArray();
                return this;
            }
        }
    }
}
