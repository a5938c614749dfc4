// Stand-in for UnityEngine.InputSystem.InputActionRebindingExtensions: binding overrides and interactive rebinding (the next control the host presses).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public static class InputActionRebindingExtensions
    {
        internal static readonly List<RebindingOperation> s_Pending = new List<RebindingOperation>();

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (bindingIndex < 0 || bindingIndex >= action.bindings.Count)
                throw new ArgumentOutOfRangeException(nameof(bindingIndex), "Binding index " + bindingIndex + " is out of range for action '" + action + "'");
            action.m_Bindings[bindingIndex].m_OverridePath = path;
        }

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, InputBinding bindingOverride)
        {
            ApplyBindingOverride(action, bindingIndex, bindingOverride.overridePath);
        }

        /// <summary>Overrides the action's first binding (in the given group, or with the given path).</summary>
        public static void ApplyBindingOverride(this InputAction action, string newPath, string group = null, string path = null)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var all = action.m_Bindings;
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].isComposite)
                    continue;
                if (group != null && (all[i].m_Groups == null || Array.IndexOf(all[i].m_Groups.Split(InputBinding.Separator), group) < 0))
                    continue;
                if (path != null && !string.Equals(all[i].m_Path, path, StringComparison.OrdinalIgnoreCase))
                    continue;
                all[i].m_OverridePath = newPath;
                return;
            }
        }

        public static void RemoveBindingOverride(this InputAction action, int bindingIndex)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (bindingIndex < 0 || bindingIndex >= action.bindings.Count)
                throw new ArgumentOutOfRangeException(nameof(bindingIndex));
            action.m_Bindings[bindingIndex].m_OverridePath = null;
        }

        public static void RemoveAllBindingOverrides(this InputAction action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            for (int i = 0; i < action.m_Bindings.Length; i++)
                action.m_Bindings[i].m_OverridePath = null;
        }

        public static void RemoveAllBindingOverrides(this InputActionAsset asset)
        {
            foreach (var action in asset)
                action.RemoveAllBindingOverrides();
        }

        public static string GetBindingDisplayString(this InputAction action, int bindingIndex, InputBinding.DisplayStringOptions options = default)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var all = action.m_Bindings;
            if (bindingIndex < 0 || bindingIndex >= all.Length)
                throw new ArgumentOutOfRangeException(nameof(bindingIndex));
            if (!all[bindingIndex].isComposite)
                return all[bindingIndex].ToDisplayString(options);
            var parts = new List<string>();
            for (int i = bindingIndex + 1; i < all.Length && all[i].isPartOfComposite; i++)
                parts.Add(all[i].ToDisplayString(options));
            return string.Join("/", parts);
        }

        public static string GetBindingDisplayString(this InputAction action, InputBinding.DisplayStringOptions options = default, string group = null)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var texts = new List<string>();
            var all = action.m_Bindings;
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].isPartOfComposite)
                    continue;
                if (group != null && (all[i].m_Groups == null || Array.IndexOf(all[i].m_Groups.Split(InputBinding.Separator), group) < 0))
                    continue;
                string text = action.GetBindingDisplayString(i, options);
                if (!string.IsNullOrEmpty(text))
                    texts.Add(text);
            }
            return string.Join(" | ", texts);
        }

        public static int GetBindingIndexForControl(this InputAction action, InputControl control)
        {
            var all = action.m_Bindings;
            for (int i = 0; i < all.Length; i++)
                if (!all[i].isComposite && InputControlPath.Matches(all[i].effectivePath, control))
                    return i;
            return -1;
        }

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action, int bindingIndex = -1)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var operation = new RebindingOperation().WithAction(action);
            if (bindingIndex >= 0)
                operation.WithTargetBinding(bindingIndex);
            return operation;
        }

        /// <summary>Called by InputSystem.Update after the devices latched: a pending operation takes the first control pressed since it started.</summary>
        internal static void ProcessPending()
        {
            if (s_Pending.Count == 0)
                return;
            foreach (var operation in s_Pending.ToArray())
            {
                if (!operation.m_Started || operation.m_Completed || operation.m_Canceled)
                {
                    s_Pending.Remove(operation);
                    continue;
                }
                operation.Process();
            }
        }

        /// <summary>
        /// An interactive rebinding: after Start, the next control the host presses (a key or a
        /// mouse button not excluded) becomes the override path of the target binding, then
        /// OnComplete runs. Cancel (or a press of the WithCancelingThrough control) runs OnCancel.
        /// </summary>
        public sealed class RebindingOperation : IDisposable
        {
            internal InputAction m_Action;
            internal int m_TargetBindingIndex = -1;
            internal readonly List<string> m_Excluded = new List<string>();
            internal readonly List<string> m_Included = new List<string>();
            internal string m_CancelPath;
            internal string m_ExpectedControlType;
            internal float m_WaitSecondsAfterMatch;
            internal float m_Timeout;
            internal Action<RebindingOperation> m_OnComplete;
            internal Action<RebindingOperation> m_OnCancel;
            internal Action<RebindingOperation, string> m_OnApplyBinding;
            internal bool m_Started;
            internal bool m_Completed;
            internal bool m_Canceled;
            internal long m_StartSerial;
            internal InputControl m_SelectedControl;
            internal readonly List<InputControl> m_Candidates = new List<InputControl>();

            public InputAction action { get { return m_Action; } }
            public InputControl selectedControl { get { return m_SelectedControl; } }
            public ReadOnlyArray<InputControl> candidates { get { return new ReadOnlyArray<InputControl>(m_Candidates.ToArray()); } }
            public bool started { get { return m_Started; } }
            public bool completed { get { return m_Completed; } }
            public bool canceled { get { return m_Canceled; } }
            public string expectedControlType { get { return m_ExpectedControlType; } }
            public float timeout { get { return m_Timeout; } }

            public RebindingOperation WithAction(InputAction action)
            {
                m_Action = action;
                if (action != null && action.m_ExpectedControlType != null)
                    m_ExpectedControlType = action.m_ExpectedControlType;
                return this;
            }

            public RebindingOperation WithTargetBinding(int bindingIndex)
            {
                m_TargetBindingIndex = bindingIndex;
                if (action != null && bindingIndex >= 0 && bindingIndex < action.bindings.Count && action.bindings[bindingIndex].isPartOfComposite)
                    m_ExpectedControlType = "Button";
                return this;
            }

            public RebindingOperation WithControlsExcluding(string path)
            {
                if (!string.IsNullOrEmpty(path))
                    m_Excluded.Add(path);
                return this;
            }

            public RebindingOperation WithControlsHavingToMatchPath(string path)
            {
                if (!string.IsNullOrEmpty(path))
                    m_Included.Add(path);
                return this;
            }

            public RebindingOperation WithCancelingThrough(string binding)
            {
                m_CancelPath = binding;
                return this;
            }

            public RebindingOperation WithCancelingThrough(InputControl control)
            {
                m_CancelPath = control?.path;
                return this;
            }

            public RebindingOperation WithExpectedControlType(string layoutName)
            {
                m_ExpectedControlType = layoutName;
                return this;
            }

            public RebindingOperation WithExpectedControlType<TControl>() where TControl : InputControl
            {
                m_ExpectedControlType = typeof(TControl) == typeof(ButtonControl) || typeof(TControl) == typeof(KeyControl) ? "Button" : typeof(TControl).Name.Replace("Control", "");
                return this;
            }

            /// <summary>Kept for the API; the stand-in completes on the frame of the first match.</summary>
            public RebindingOperation OnMatchWaitForAnother(float seconds)
            {
                m_WaitSecondsAfterMatch = seconds;
                return this;
            }

            public RebindingOperation WithTimeout(float timeInSeconds)
            {
                m_Timeout = timeInSeconds;
                return this;
            }

            public RebindingOperation OnComplete(Action<RebindingOperation> callback)
            {
                m_OnComplete = callback;
                return this;
            }

            public RebindingOperation OnCancel(Action<RebindingOperation> callback)
            {
                m_OnCancel = callback;
                return this;
            }

            public RebindingOperation OnApplyBinding(Action<RebindingOperation, string> callback)
            {
                m_OnApplyBinding = callback;
                return this;
            }

            public RebindingOperation Start()
            {
                if (m_Started && !m_Completed && !m_Canceled)
                    return this;
                if (m_Action == null)
                    throw new InvalidOperationException("Must set action to rebind with WithAction() before starting");
                if (m_Action.enabled)
                    throw new InvalidOperationException("Cannot rebind action '" + m_Action + "' while it is enabled");
                m_Started = true;
                m_Completed = false;
                m_Canceled = false;
                m_SelectedControl = null;
                m_Candidates.Clear();
                m_StartSerial = ButtonControl.s_PressSerial;
                if (!s_Pending.Contains(this))
                    s_Pending.Add(this);
                return this;
            }

            public void Cancel()
            {
                if (!m_Started || m_Completed || m_Canceled)
                    return;
                m_Canceled = true;
                s_Pending.Remove(this);
                m_OnCancel?.Invoke(this);
            }

            public void Complete()
            {
                if (!m_Started || m_Completed || m_Canceled)
                    return;
                if (m_SelectedControl == null && m_Candidates.Count > 0)
                    m_SelectedControl = m_Candidates[0];
                if (m_SelectedControl == null)
                {
                    Cancel();
                    return;
                }
                string path = GeneratePath(m_SelectedControl);
                if (m_OnApplyBinding != null)
                    m_OnApplyBinding(this, path);
                else
                {
                    int index = m_TargetBindingIndex;
                    if (index < 0)
                    {
                        var all = m_Action.m_Bindings;
                        for (int i = 0; i < all.Length && index < 0; i++)
                            if (!all[i].isComposite)
                                index = i;
                    }
                    if (index < 0)
                        m_Action.AddBinding(path);
                    else
                        m_Action.ApplyBindingOverride(index, path);
                }
                m_Completed = true;
                s_Pending.Remove(this);
                m_OnComplete?.Invoke(this);
            }

            public RebindingOperation Reset()
            {
                s_Pending.Remove(this);
                m_Action = null;
                m_TargetBindingIndex = -1;
                m_Excluded.Clear();
                m_Included.Clear();
                m_CancelPath = null;
                m_ExpectedControlType = null;
                m_WaitSecondsAfterMatch = 0;
                m_Timeout = 0;
                m_OnComplete = null;
                m_OnCancel = null;
                m_OnApplyBinding = null;
                m_Started = m_Completed = m_Canceled = false;
                m_SelectedControl = null;
                m_Candidates.Clear();
                return this;
            }

            public void Dispose()
            {
                s_Pending.Remove(this);
                m_Candidates.Clear();
            }

            /// <summary>"&lt;Keyboard&gt;/w" style path of a control (layout of its device, then names).</summary>
            static string GeneratePath(InputControl control)
            {
                var names = new List<string>();
                InputControl c = control;
                for (; c != null && !(c is InputDevice); c = c.parent)
                    names.Insert(0, c.name);
                string device = control.device != null ? control.device.layout : "";
                return "<" + device + ">/" + string.Join("/", names);
            }

            bool Accepts(InputControl control)
            {
                if (control.synthetic || control.noisy)
                    return false;
                foreach (var excluded in m_Excluded)
                    if (InputControlPath.MatchesPrefix(excluded, control))
                        return false;
                if (m_Included.Count > 0)
                {
                    bool any = false;
                    foreach (var included in m_Included)
                        if (InputControlPath.MatchesPrefix(included, control))
                            any = true;
                    if (!any)
                        return false;
                }
                if (!string.IsNullOrEmpty(m_ExpectedControlType))
                {
                    string expected = m_ExpectedControlType;
                    bool isButton = control is ButtonControl;
                    if ((expected == "Button" || expected == "Key") && !isButton)
                        return false;
                    if (expected == "Vector2" && !(control is Controls.Vector2Control))
                        return false;
                }
                return true;
            }

            internal void Process()
            {
                foreach (var device in InputSystem.s_Devices)
                {
                    foreach (var control in device.m_AllControls)
                    {
                        var button = control as ButtonControl;
                        if (button == null || !button.wasPressedThisFrame || button.m_LastPressSerial <= m_StartSerial)
                            continue;
                        if (m_CancelPath != null && InputControlPath.Matches(m_CancelPath, control))
                        {
                            Cancel();
                            return;
                        }
                        if (!Accepts(control))
                            continue;
                        m_Candidates.Add(control);
                        m_SelectedControl = control;
                        Complete();
                        return;
                    }
                }
            }
        }
    }
}
