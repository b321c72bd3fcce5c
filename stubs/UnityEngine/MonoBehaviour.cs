// Stand-in for Unity's MonoBehaviour: coroutines (null, WaitForSeconds, nested IEnumerator, Coroutine,
// custom yield instructions such as WWW) and Invoke, stepped by Engine.Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal float waitUntil;
        internal bool endOfFrame;
        internal bool done;
        internal Coroutine(IEnumerator routine) { this.routine = routine; stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is only 0 or 1, while Unity reports partial progress as the operation
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// allowSceneActivation and priority are stored but never read here. In Unity, setting
        /// allowSceneActivation to false holds a scene load before activation.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledCalled;
        [NonSerialized] readonly List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] readonly List<(string name, float at, float repeat)> invokes = new List<(string, float, float)>();
        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName);
            var e = m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            if (e == null) return null;
            Coroutine co = StartCoroutine(e);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.routine == routine).ToList()) Finish(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Finish(routine); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) Finish(c); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) Finish(c); }
        void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        internal void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFrame) continue;
                if (!Ready(co)) continue;
                co.endOfFrame = false;
                Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case IEnumerator e: return !e.MoveNext();
                default: return true;
            }
        }

        void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (y is WaitForEndOfFrame) co.endOfFrame = true;
                // WaitForFixedUpdate clears the wait, so the routine resumes on the next ordinary
                // step, like yield null. Unity resumes it after the next physics update.
                co.waitFor = y is WaitForEndOfFrame || y is WaitForFixedUpdate ? null : y;
                return;
            }
            Finish(co);
        }

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.name == methodName); }

        internal void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (inv.repeat >= 0) invokes.Add((inv.name, inv.at + Math.Max(inv.repeat, 0.0001f), inv.repeat));
                if (isActiveAndEnabled || inv.repeat < 0) Engine.CallMessage(this, inv.name, null);
            }
        }
    }
}
