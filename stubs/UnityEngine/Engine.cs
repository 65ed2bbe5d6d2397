// Stand-in for the Unity engine's player loop: the scene's roots, the life-cycle calls found by
// name, coroutines, Invoke, Destroy at the end of the frame, and the fixed frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.05f;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(float time, Action action)> endOfFrame = new List<(float, Action)>();
        static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<Func<bool>> pending = new List<Func<bool>>();
        /// <summary>Work that runs once per frame after the scripts' Update (the tweens).</summary>
        public static event Action FrameHooks;
        public static event Action Quit;

        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float time, rate; }

        public static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(r => r.Subtree(true)).Select(t => t.gameObject);

        /// <summary>Writes an exception from a script as Unity's console would, and goes on.</summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        public static void Guard(Action action)
        {
            try { action(); } catch (Exception e) { Report(e); }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && name == "Start") mb.StartCoroutine(routine);
            }
            catch (Exception e) { Report(e); }
        }

        /// <summary>
        /// A method name that no script on the object has is dropped silently, where Unity's
        /// default SendMessage logs an error for a message with no receiver.
        /// </summary>
        internal static void SendMessage(GameObject go, string method, object value)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (FindMethod(mb.GetType(), method) != null) Call(mb, method, value);
        }

        /// <summary>Awake and OnEnable for a component whose object has become active in the hierarchy.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            foreach (var t in go.transform.Subtree(true).ToList())
            {
                var g = t.gameObject;
                bool reached = true;
                for (var u = t; u != go.transform && reached; u = u.parent_) reached = u.gameObject.activeSelf;
                if (!reached) continue;
                foreach (var c in g.components.ToList())
                {
                    if (now) Activate(c);
                    else if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
            }
            if (!now) foreach (var c in coroutines) if (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy) c.stopped = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; } // a texture, sprite or clip
            if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb && comp.gameObject.activeInHierarchy && mb.enabled) Call(mb, "OnDisable");
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                if (comp is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                return;
            }
            var go = obj as GameObject ?? ((Transform)obj).gameObject;
            if (go.activeInHierarchy) { go.SetActive(false); }
            var all = go.transform.Subtree(true).ToList();
            if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
            else roots.Remove(go.transform);
            foreach (var t in all)
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
            foreach (var t in all)
                foreach (var c in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (c.awoken) Call(c, "OnDestroy");
        }

        public static void Schedule(float time, Action action) => endOfFrame.Add((time, action));
        /// <summary>Runs an action at the start of the next frame, as a message from outside the engine would.</summary>
        public static void Post(Action action) { lock (nextFrame) nextFrame.Add(action); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var go in AllObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                var t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>One frame: messages, Start, Update, coroutines, invokes, tweens, then the end-of-frame work.</summary>
        public static void Frame()
        {
            WaitForPending();
            List<Action> posted;
            lock (nextFrame) { posted = nextFrame.ToList(); nextFrame.Clear(); }
            foreach (var a in posted) Guard(a);

            var live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            foreach (var mb in live) if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per frame, just before Update, while Unity runs it on
            // its own fixed timestep, zero or more times per frame.
            foreach (var mb in live) if (mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (var mb in live) if (mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var c in coroutines.ToList()) if (!c.stopped && !c.done && c.lastFrame != Time.frameCount) c.Step();
            coroutines.RemoveAll(c => c.stopped || c.done);
            foreach (var i in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                if (!i.owner || (i.owner.gameObject == null && i.owner.destroyed)) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.time += Math.Max(i.rate, FrameStep);
                Call(i.owner, i.method);
            }
            foreach (var mb in live) if (mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            Guard(() => FrameHooks?.Invoke());
            var due = endOfFrame.Where(e => e.time <= Time.time + 1e-4f).ToList();
            foreach (var e in due) { endOfFrame.Remove(e); Guard(e.action); }
            // Game time moves by the fixed 0.05 s step however long the frame really took, where
            // Unity's Time.time follows the real clock, so a WaitForSeconds(1) resumes after 20
            // frames.
            Time.time += FrameStep;
            Time.frameCount++;
        }

        /// <summary>Web requests in flight complete on the frame after their reply came in.</summary>
        static void WaitForPending()
        {
            // The frame blocks in real time, up to 30 seconds, until every request in flight has
            // replied, so a request finishes within one frame of game time; in Unity, frames keep
            // running while a request is in flight.
            var until = DateTime.UtcNow.AddSeconds(30);
            while (pending.Any(p => !p()) && DateTime.UtcNow < until) System.Threading.Thread.Sleep(1);
            pending.Clear();
        }

        public static void RequestQuit() => Quit?.Invoke();
    }

    public class YieldInstruction { }
    public class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) => seconds = s; }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// Jumps straight from 0 to 1 when done, where Unity reports progress values in between.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done;
        internal int lastFrame;
        object waitFor;
        float resumeAt;

        bool Waiting()
        {
            switch (waitFor)
            {
                case null: return false;
                case WaitForSeconds w: return Time.time + 1e-4f < resumeAt;
                case AsyncOperation op: return !op.isDone;
                case Coroutine c: return !c.done && !c.stopped;
                // Any other yielded object is treated like null and resumes at the next frame's
                // coroutine step after Update, even for yield instructions that Unity resumes at
                // other points in the frame.
                default: return false;
            }
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            if (Waiting()) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                if (!owner || (owner.gameObject != null && !owner.gameObject.activeInHierarchy)) { stopped = true; return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); stopped = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                if (y is CustomYieldInstruction cy) { if (cy.keepWaiting) { stack.Push(cy); } return; }
                waitFor = y;
                if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                return;
            }
            done = true;
        }
    }
}
