// Stand-in for the Unity player loop: object registry, MonoBehaviour messages in Unity's order, coroutines, Invoke and end-of-frame destroys. The host steps it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> s_TimedDestroy = new List<KeyValuePair<float, Object>>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static int s_Deferred;
        /// <summary>Exceptions thrown by scripts' messages, coroutines and events (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;
        public static int FrameCount { get; private set; }

        internal class PendingInvoke { public MonoBehaviour target; public string method; public float time; public float repeat; }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        /// <summary>Clears every object and timer: a fresh player (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_PendingDestroy.Clear(); s_TimedDestroy.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            Exceptions.Clear(); QuitRequested = false; s_Deferred = 0; FrameCount = 0;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            InputSystem.InputSystem.Reset();
            Physics2D.ResetState();
            Screen.ResetState();
        }

        /// <summary>Builds objects as a scene file would: Awake/OnEnable wait until the build ends, when every field is set.</summary>
        public static void BuildScene(Action build)
        {
            int first = s_Objects.Count;
            s_Deferred++;
            try { build(); }
            finally { s_Deferred--; }
            GameObject[] built = s_Objects.Skip(first).ToArray();
            foreach (GameObject go in built) foreach (Component c in go.m_Components) Cloner.FillDefaults(c);
            foreach (GameObject go in built)
                if (go.activeInHierarchy) foreach (Component c in go.m_Components.ToArray()) Awaken(c);
        }

        /// <summary>Marks a GameObject as a prefab asset: never in the scene, never sent messages; Instantiate makes live copies.</summary>
        public static GameObject MakePrefab(GameObject go) { go.m_Asset = true; go.m_DontDestroy = true; return go; }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return s_Methods[(type, name)] = m;
        }

        internal static object SendMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && (name == "Start" || name.StartsWith("On"))) mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            return null;
        }

        public static void LogException(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        internal static void Awaken(Component c)
        {
            if (s_Deferred > 0 || !(c is MonoBehaviour mb) || mb.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; SendMessage(mb, "Awake", null); }
            if (mb.enabled && !mb.m_Destroyed && c.gameObject.activeInHierarchy) SendMessage(mb, "OnEnable", null);
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.m_Children.ToArray()) Walk(t.gameObject, list);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (s_Deferred > 0) return;
            var tree = new List<GameObject>();
            Walk(go, tree);
            if (!wasActive && go.activeInHierarchy)
            {
                foreach (GameObject g in tree)
                    if (g.activeInHierarchy) foreach (Component c in g.m_Components.ToArray()) Awaken(c);
            }
            else if (wasActive && !go.activeInHierarchy)
            {
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && mb.enabled)
                        {
                            SendMessage(mb, "OnDisable", null);
                            StopCoroutines(mb);
                        }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Walk(go, tree);
                bool active = go.activeInHierarchy;
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken)
                        {
                            if (active && mb.enabled && g.activeInHierarchy) SendMessage(mb, "OnDisable", null);
                            SendMessage(mb, "OnDestroy", null);
                        }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp is MonoBehaviour mb && mb.m_Awoken)
                {
                    if (mb.enabled && comp.gameObject.activeInHierarchy) SendMessage(mb, "OnDisable", null);
                    SendMessage(mb, "OnDestroy", null);
                    StopCoroutines(mb);
                }
                comp.m_Destroyed = true;
                comp.gameObject?.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, m_StartFrame = FrameCount };
            co.stack.Push(routine);
            s_Coroutines.Add(co);
            co.Step();
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { foreach (Coroutine c in s_Coroutines) if (c.owner == (object)mb) c.m_Stopped = true; }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && mb.enabled && !mb.m_Destroyed && go.activeInHierarchy) yield return mb;
            }
        }

        /// <summary>Runs one frame: input, FixedUpdate and physics, Start, Update, coroutines and Invoke, LateUpdate, destroys, scene loads.</summary>
        public static void Step()
        {
            Time.Advance();
            FrameCount++;
            try { InputSystem.InputSystem.Update(); } catch (Exception ex) { LogException(ex); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate is sent exactly once per frame and skips scripts that have not
                // started yet. Unity runs Start first and calls FixedUpdate zero or more times per
                // frame as fixed time builds up. So here a new script's first FixedUpdate comes
                // one frame after its Start.
                foreach (MonoBehaviour mb in Live().ToArray()) if (mb.m_Started && mb.isActiveAndEnabled) SendMessage(mb, "FixedUpdate", null);
                try { Physics2D.Simulate(Time.fixedDeltaTime); } catch (Exception ex) { LogException(ex); }
            }
            foreach (MonoBehaviour mb in Live().ToArray())
                if (!mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) { mb.m_Started = true; SendMessage(mb, "Start", null); }
            foreach (MonoBehaviour mb in Live().ToArray()) if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) SendMessage(mb, "Update", null);
            foreach (PendingInvoke inv in s_Invokes.ToArray())
            {
                if (inv.time > Time.time) continue;
                if (inv.repeat < 0) s_Invokes.Remove(inv); else inv.time += Mathf.Max(inv.repeat, Time.fixedDeltaTime);
                if (!inv.target.m_Destroyed && inv.target.isActiveAndEnabled) SendMessage(inv.target, inv.method, null);
            }
            foreach (Coroutine co in s_Coroutines.ToArray()) if (co.m_StartFrame < FrameCount) co.Step();
            s_Coroutines.RemoveAll(c => c.Done);
            foreach (MonoBehaviour mb in Live().ToArray()) if (mb.m_Started && mb.isActiveAndEnabled) SendMessage(mb, "LateUpdate", null);
            EndOfFrame();
            SceneManagement.SceneManager.ProcessPending();
        }

        internal static void EndOfFrame()
        {
            foreach (var kv in s_TimedDestroy.ToArray())
                if (kv.Key <= Time.time) { s_TimedDestroy.Remove(kv); s_PendingDestroy.Add(kv.Value); }
            while (s_PendingDestroy.Count > 0)
            {
                Object[] list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        /// <summary>Destroys every scene object that is not kept with DontDestroyOnLoad (a scene change).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_Invokes.RemoveAll(i => i.target.m_Destroyed);
        }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal bool m_Stopped;
        internal int m_StartFrame;
        internal bool Done { get { return m_Stopped || stack.Count == 0 || owner.m_Destroyed; } }

        internal void Step()
        {
            if (Done) return;
            if (!owner.gameObject.activeInHierarchy) { m_Stopped = true; return; }
            if (waitFor is WaitForSeconds && Time.time < waitUntil) return;
            if (waitFor is Coroutine c && !c.Done) return;
            if (waitFor is AsyncOperation op && !op.isDone) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Runtime.LogException(ex); m_Stopped = true; return; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.m_Seconds;
                return;
            }
        }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// This jumps straight to 0.9 before completion. In Unity, progress rises from 0 while the
        /// scene loads and rests at 0.9 only while allowSceneActivation holds the load back. Here
        /// the whole load happens at once at the end of a Step.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation = true;
        public event Action<AsyncOperation> completed;
        protected internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame advances exactly 0.02 seconds of unscaled time, whereas Unity's deltaTime
        /// follows the real frame rate. Changing fixedDeltaTime does not change how far a frame
        /// advances, only the physics step and the shortest Invoke repeat.
        /// </summary>
        public const float Step = 0.02f;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float fixedDeltaTime = Step;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get { return Step; } }
        internal static void Advance() { time += deltaTime; unscaledTime += Step; }
        internal static void Reset() { time = 0; unscaledTime = 0; timeScale = 1f; fixedDeltaTime = Step; }
    }
}
