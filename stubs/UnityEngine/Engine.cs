// The frame loop of the engine stand-in: it runs MonoBehaviours as the Unity player does (Awake and OnEnable when
// active, Start before the first Update, Update and LateUpdate each frame, coroutines, Invoke, Destroy at the end
// of the frame). The player stand-in (stubs/Player) and the tests drive it with Engine.Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The main thread's queue: work handed in from other threads (network, downloads) runs in the next frame.</summary>
        static readonly Queue<Action> mainThread = new Queue<Action>();

        public static void RunOnMainThread(Action action) { lock (mainThread) mainThread.Enqueue(action); }

        internal static void Register(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.Where(r => r.transform.parent == null && !r.destroyed && !r.isPrefab).ToList(); }
        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject r in Roots()) Collect(r.transform, all);
            return all;
        }
        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, all);
        }

        /// <summary>Drops every object and resets time, input and settings: a fresh start (tests use it between runs).</summary>
        public static void Reset()
        {
            foreach (GameObject go in AllGameObjects().ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            roots.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            lock (mainThread) mainThread.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.ClearCache();
        }

        internal static MethodInfo Method(Type t, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
                for (Type b = t; b != null && m == null; b = b.BaseType)
                    m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                         .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[(t, name)] = m;
                return m;
            }
        }

        internal static object CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && m.ReturnType == typeof(IEnumerator)) return mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                if (!behaviours.Contains(mb)) behaviours.Add(mb);
                CallMessage(mb, "Awake", null);
            }
            if (mb.enabled && !mb.enabledCalled && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                CallMessage(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            mb.StopAllCoroutines();
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                CallMessage(mb, "OnDisable", null);
            }
        }

        internal static void DestroyLater(Object obj, float delay) { toDestroy.Add((obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform falls through to the last branch and is only marked destroyed here,
            // while Unity refuses to destroy a Transform, logs an error and leaves it in place.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.transform.DeactivateTree();
                DestroyTree(go.transform);
                go.transform.SetParentRaw(null);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Deactivate(c);
                if (c is MonoBehaviour mb && mb.awoken) CallMessage(mb, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
            }
            else obj.destroyed = true;
        }

        // As in Unity, the whole tree is still there while its OnDestroy messages run (a parent's before its children's).
        static void DestroyTree(Transform t)
        {
            CallOnDestroy(t);
            MarkDestroyed(t);
        }

        static void CallOnDestroy(Transform t)
        {
            foreach (Component c in t.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) CallMessage(mb, "OnDestroy", null);
            foreach (Transform child in t.children.ToArray()) CallOnDestroy(child);
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (Transform child in t.children.ToArray()) MarkDestroyed(child);
            foreach (Component c in t.gameObject.components.ToArray())
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            t.gameObject.destroyed = true;
        }

        /// <summary>Runs one frame that lasts deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            Action[] work;
            lock (mainThread) { work = mainThread.ToArray(); mainThread.Clear(); }
            foreach (Action a in work)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            MonoBehaviour[] live = behaviours.Where(b => !b.destroyed).ToArray();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    CallMessage(mb, "Start", null);
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallMessage(mb, "Update", null);
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed) mb.RunInvokes();
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.StepCoroutines(false);
            foreach (MonoBehaviour mb in live)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallMessage(mb, "LateUpdate", null);
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.StepCoroutines(true);
            var due = toDestroy.Where(d => d.at <= Time.time).ToList();
            foreach (var d in due)
            {
                toDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        /// <summary>Runs frames of frameTime seconds until seconds have passed.</summary>
        public static void Run(float seconds, float frameTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += frameTime) Tick(Math.Min(frameTime, seconds - t));
        }

        /// <summary>Tells every MonoBehaviour of the application's focus, as Unity does.</summary>
        public static void ApplicationFocus(bool focus)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled) CallMessage(mb, "OnApplicationFocus", focus);
        }
    }
}
