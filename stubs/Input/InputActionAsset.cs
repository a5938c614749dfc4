// Stand-in for UnityEngine.InputSystem's InputActionMap, InputActionAsset, InputActionReference and InputActionSetupExtensions (actions built in code).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    [Serializable]
    public sealed class InputActionMap : IEnumerable<InputAction>, ICloneable, IDisposable
    {
        [SerializeField] internal string m_Name;
        [SerializeField] internal string m_Id;
        [SerializeField] internal InputAction[] m_Actions = Array.Empty<InputAction>();
        [NonSerialized] internal InputActionAsset m_Asset;

        public event Action<InputAction.CallbackContext> actionTriggered;

        public InputActionMap()
        {
            m_Id = Guid.NewGuid().ToString();
        }

        public InputActionMap(string name) : this()
        {
            m_Name = name;
        }

        public string name { get { return m_Name; } }
        public Guid id { get { return new Guid(m_Id); } }
        public InputActionAsset asset { get { return m_Asset; } }
        public ReadOnlyArray<InputAction> actions { get { return new ReadOnlyArray<InputAction>(m_Actions); } }

        public ReadOnlyArray<InputBinding> bindings
        {
            get
            {
                var list = new List<InputBinding>();
                foreach (var action in m_Actions)
                    list.AddRange(action.m_Bindings ?? Array.Empty<InputBinding>());
                return new ReadOnlyArray<InputBinding>(list.ToArray());
            }
        }

        public bool enabled
        {
            get
            {
                foreach (var action in m_Actions)
                    if (action.enabled)
                        return true;
                return false;
            }
        }

        public InputAction this[string actionNameOrId]
        {
            get
            {
                var action = FindAction(actionNameOrId);
                if (action == null)
                    throw new KeyNotFoundException("Cannot find action '" + actionNameOrId + "' in map '" + m_Name + "'");
                return action;
            }
        }

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            if (actionNameOrId == null)
                throw new ArgumentNullException(nameof(actionNameOrId));
            string wanted = actionNameOrId.Trim('{', '}');
            foreach (var action in m_Actions)
            {
                if (string.Equals(action.name, actionNameOrId, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(action.m_Id, wanted, StringComparison.OrdinalIgnoreCase))
                    return action;
            }
            if (throwIfNotFound)
                throw new ArgumentException("No action '" + actionNameOrId + "' in map '" + m_Name + "'", nameof(actionNameOrId));
            return null;
        }

        public InputAction FindAction(Guid id)
        {
            foreach (var action in m_Actions)
                if (action.id == id)
                    return action;
            return null;
        }

        public void Enable()
        {
            foreach (var action in m_Actions)
                action.Enable();
        }

        public void Disable()
        {
            foreach (var action in m_Actions)
                action.Disable();
        }

        internal void NotifyActionTriggered(InputAction.CallbackContext context)
        {
            InputSystem.InvokeSafely(actionTriggered, context, context.action, context.phase);
        }

        internal InputAction AddActionInternal(InputAction action)
        {
            if (FindAction(action.name) != null)
                throw new InvalidOperationException("Cannot add action with duplicate name '" + action.name + "' to set '" + m_Name + "'");
            var list = new List<InputAction>(m_Actions);
            list.Add(action);
            m_Actions = list.ToArray();
            action.m_ActionMap = this;
            return action;
        }

        public InputActionMap Clone()
        {
            var clone = new InputActionMap(m_Name);
            foreach (var action in m_Actions)
                clone.AddActionInternal(action.Clone());
            return clone;
        }

        object ICloneable.Clone() { return Clone(); }

        public void Dispose() { Disable(); }

        public IEnumerator<InputAction> GetEnumerator() { return ((IEnumerable<InputAction>)m_Actions).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString()
        {
            return m_Asset != null ? m_Asset.name + ":" + m_Name : m_Name;
        }
    }

    /// <summary>A set of action maps; the host builds one in code (CreateInstance, AddActionMap, AddAction, AddBinding).</summary>
    public class InputActionAsset : ScriptableObject, IEnumerable<InputAction>
    {
        [SerializeField] internal InputActionMap[] m_ActionMaps = Array.Empty<InputActionMap>();

        public ReadOnlyArray<InputActionMap> actionMaps { get { return new ReadOnlyArray<InputActionMap>(m_ActionMaps); } }

        public ReadOnlyArray<InputBinding> bindings
        {
            get
            {
                var list = new List<InputBinding>();
                foreach (var map in m_ActionMaps)
                    list.AddRange(map.bindings);
                return new ReadOnlyArray<InputBinding>(list.ToArray());
            }
        }

        public bool enabled
        {
            get
            {
                foreach (var map in m_ActionMaps)
                    if (map.enabled)
                        return true;
                return false;
            }
        }

        /// <summary>An action by name ("Move"), "map/name" ("Player/Move") or id; throws KeyNotFoundException if missing.</summary>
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

        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            if (actionNameOrId == null)
                throw new ArgumentNullException(nameof(actionNameOrId));
            int slash = actionNameOrId.IndexOf('/');
            if (slash > 0)
            {
                var map = FindActionMap(actionNameOrId.Substring(0, slash));
                var inMap = map?.FindAction(actionNameOrId.Substring(slash + 1));
                if (inMap != null)
                    return inMap;
            }
            else
            {
                foreach (var map in m_ActionMaps)
                {
                    var action = map.FindAction(actionNameOrId);
                    if (action != null)
                        return action;
                }
            }
            if (throwIfNotFound)
                throw new ArgumentException("No action '" + actionNameOrId + "' in '" + this + "'", nameof(actionNameOrId));
            return null;
        }

        public InputAction FindAction(Guid guid)
        {
            foreach (var map in m_ActionMaps)
            {
                var action = map.FindAction(guid);
                if (action != null)
                    return action;
            }
            return null;
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            if (nameOrId == null)
                throw new ArgumentNullException(nameof(nameOrId));
            string wanted = nameOrId.Trim('{', '}');
            foreach (var map in m_ActionMaps)
                if (string.Equals(map.name, nameOrId, StringComparison.OrdinalIgnoreCase) || string.Equals(map.m_Id, wanted, StringComparison.OrdinalIgnoreCase))
                    return map;
            if (throwIfNotFound)
                throw new ArgumentException("Cannot find action map '" + nameOrId + "' in '" + this + "'", nameof(nameOrId));
            return null;
        }

        public InputActionMap FindActionMap(Guid id)
        {
            foreach (var map in m_ActionMaps)
                if (map.id == id)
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

        public void Disable()
        {
            foreach (var map in m_ActionMaps)
                map.Disable();
        }

        internal void AddActionMapInternal(InputActionMap map)
        {
            if (map.m_Asset != null && map.m_Asset != this)
                throw new InvalidOperationException("Cannot add map '" + map.name + "' to asset '" + name + "': it is already in another asset");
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
        [SerializeField] internal InputActionAsset m_Asset;
        [SerializeField] internal string m_ActionId;
        [NonSerialized] internal InputAction m_Action;

        public InputActionAsset asset { get { return m_Asset; } }

        public InputAction action
        {
            get
            {
                if (m_Action == null && m_Asset != null && !string.IsNullOrEmpty(m_ActionId))
                    m_Action = m_Asset.FindAction(new Guid(m_ActionId));
                return m_Action;
            }
        }

        public void Set(InputAction action)
        {
            m_Action = action;
            m_ActionId = action != null ? action.id.ToString() : null;
            m_Asset = action?.actionMap?.asset;
            name = action != null ? (action.actionMap != null ? action.actionMap.name + "/" + action.name : action.name) : "";
        }

        public void Set(InputActionAsset asset, string mapName, string actionName)
        {
            if (asset == null)
                throw new ArgumentNullException(nameof(asset));
            var map = asset.FindActionMap(mapName, true);
            Set(map.FindAction(actionName, true));
        }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.Set(action);
            return reference;
        }

        public InputAction ToInputAction() { return action; }

        public static implicit operator InputAction(InputActionReference reference) { return reference?.action; }

        public override string ToString()
        {
            var a = action;
            if (a == null)
                return base.ToString();
            return (m_Asset != null ? m_Asset.name + ":" : "") + (a.actionMap != null ? a.actionMap.name + "/" : "") + a.name;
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

        public static void AddActionMap(this InputActionAsset asset, InputActionMap map)
        {
            if (asset == null)
                throw new ArgumentNullException(nameof(asset));
            asset.AddActionMapInternal(map);
        }

        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string groups = null, string expectedControlType = null)
        {
            if (map == null)
                throw new ArgumentNullException(nameof(map));
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Action must have name", nameof(name));
            var action = new InputAction(name, type, null, interactions, processors, expectedControlType);
            map.AddActionInternal(action);
            if (!string.IsNullOrEmpty(binding))
                action.AddBinding(binding, groups: groups);
            return action;
        }

        public static BindingSyntax AddBinding(this InputAction action, string path, string interactions = null, string processors = null, string groups = null)
        {
            return AddBinding(action, new InputBinding(path, action.name, groups, processors, interactions));
        }

        public static BindingSyntax AddBinding(this InputAction action, InputBinding binding)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            action.AddBindingInternal(binding);
            return new BindingSyntax(action, action.m_Bindings.Length - 1);
        }

        public static CompositeSyntax AddCompositeBinding(this InputAction action, string composite, string interactions = null, string processors = null)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var binding = new InputBinding(composite, action.name, null, processors, interactions, InputControlPath.CompositeName(composite));
            binding.isComposite = true;
            action.AddBindingInternal(binding);
            return new CompositeSyntax(action, action.m_Bindings.Length - 1);
        }

        public static BindingSyntax ChangeBinding(this InputAction action, int index)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (index < 0 || index >= action.bindings.Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            return new BindingSyntax(action, index);
        }

        public struct BindingSyntax
        {
            readonly InputAction m_Action;
            readonly int m_BindingIndex;

            internal BindingSyntax(InputAction action, int bindingIndex)
            {
                m_Action = action;
                m_BindingIndex = bindingIndex;
            }

            public bool valid { get { return m_Action != null && m_BindingIndex >= 0 && m_BindingIndex < m_Action.m_Bindings.Length; } }
            public int bindingIndex { get { return m_BindingIndex; } }
            public InputBinding binding { get { return m_Action.m_Bindings[m_BindingIndex]; } }

            public BindingSyntax WithName(string name) { m_Action.m_Bindings[m_BindingIndex].m_Name = name; return this; }
            public BindingSyntax WithPath(string path) { m_Action.m_Bindings[m_BindingIndex].m_Path = path; return this; }
            public BindingSyntax WithGroup(string group) { return WithGroups(group); }

            public BindingSyntax WithGroups(string groups)
            {
                string current = m_Action.m_Bindings[m_BindingIndex].m_Groups;
                m_Action.m_Bindings[m_BindingIndex].m_Groups = string.IsNullOrEmpty(current) ? groups : current + InputBinding.Separator + groups;
                return this;
            }

            public BindingSyntax WithProcessor(string processor) { return WithProcessors(processor); }

            public BindingSyntax WithProcessors(string processors)
            {
                string current = m_Action.m_Bindings[m_BindingIndex].m_Processors;
                m_Action.m_Bindings[m_BindingIndex].m_Processors = string.IsNullOrEmpty(current) ? processors : current + InputBinding.Separator + processors;
                return this;
            }

            public BindingSyntax WithInteraction(string interaction) { return WithInteractions(interaction); }

            public BindingSyntax WithInteractions(string interactions)
            {
                string current = m_Action.m_Bindings[m_BindingIndex].m_Interactions;
                m_Action.m_Bindings[m_BindingIndex].m_Interactions = string.IsNullOrEmpty(current) ? interactions : current + InputBinding.Separator + interactions;
                return this;
            }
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

            public int bindingIndex { get { return m_BindingIndex; } }

            /// <summary>Adds a part ("Up", "Down", "Left", "Right", "Negative", "Positive", "Modifier", "Button") bound to a control path.</summary>
            public CompositeSyntax With(string name, string binding, string groups = null, string processors = null)
            {
                var part = new InputBinding(binding, m_Action.name, groups, processors, null, name);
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
