// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent calls (target object + method name) that Instantiate remaps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        [NonSerialized] public object argument;
        [SerializeField] string m_StringArgument;
        [SerializeField] float m_FloatArgument;
        [SerializeField] int m_IntArgument;
        [SerializeField] bool m_BoolArgument;
        [SerializeField] Object m_ObjectArgument;
        [SerializeField] int m_ArgumentKind;

        internal void SetArgument(object a)
        {
            m_ArgumentKind = a == null ? 0 : a is string ? 1 : a is float ? 2 : a is int ? 3 : a is bool ? 4 : 5;
            m_StringArgument = a as string; m_ObjectArgument = a as Object;
            if (a is float f) m_FloatArgument = f;
            if (a is int i) m_IntArgument = i;
            if (a is bool b) m_BoolArgument = b;
        }
        object Argument
        {
            get
            {
                switch (m_ArgumentKind)
                {
                    case 1: return m_StringArgument;
                    case 2: return m_FloatArgument;
                    case 3: return m_IntArgument;
                    case 4: return m_BoolArgument;
                    case 5: return m_ObjectArgument;
                    default: return null;
                }
            }
        }

        internal void Invoke(object[] args)
        {
            if (target == null) return;
            object a = Argument;
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == methodName)
                .OrderByDescending(x => x.GetParameters().Length == (m_ArgumentKind != 0 ? 1 : args.Length) ? 1 : 0)
                .FirstOrDefault();
            if (m == null) { Debug.LogError("Method " + methodName + " not found on " + target); return; }
            object[] pass = m.GetParameters().Length == 0 ? null : m_ArgumentKind != 0 ? new[] { a } : args.Take(m.GetParameters().Length).ToArray();
            // In this stub an exception from a listener is logged and the remaining calls still
            // run; in Unity the exception leaves Invoke and the calls after it are skipped.
            try { m.Invoke(target, pass); }
            catch (TargetInvocationException ex) { Runtime.LogException(ex.InnerException); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] protected List<Delegate> m_Listeners = new List<Delegate>();

        /// <summary>Stand-in for wiring a handler in the inspector: a call to the target's method, with an optional fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            var call = new PersistentCall { target = target, methodName = methodName };
            call.SetArgument(argument);
            m_PersistentCalls.Add(call);
        }
        public void RemoveAllListeners() { m_Listeners.Clear(); }
        protected void Fire(params object[] args)
        {
            foreach (PersistentCall c in m_PersistentCalls.ToArray()) c.Invoke(args);
            foreach (Delegate d in m_Listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { Runtime.LogException(ex.InnerException); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void Invoke() { Fire(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void Invoke(T0 arg0) { Fire(arg0); }
    }
}
