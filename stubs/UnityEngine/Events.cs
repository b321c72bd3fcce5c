// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and the persistent calls that a view sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<(GameObject target, string method, object arg)> persistent = new List<(GameObject, string, object)>();
        protected readonly List<Delegate> listeners = new List<Delegate>();

        internal void AddPersistentCall(GameObject target, string method, object arg) { persistent.Add((target, method, arg)); }
        public int GetPersistentEventCount() { return persistent.Count; }
        public string GetPersistentMethodName(int index) { return persistent[index].method; }
        /// <summary>
        /// Returns the GameObject the call was added with, while Unity returns the object the call
        /// was set to target, which is often a component.
        /// </summary>
        public Object GetPersistentTarget(int index) { return persistent[index].target; }
        public void RemoveAllListeners() { listeners.Clear(); }

        internal UnityEventBase CloneWith(Func<object, object> map)
        {
            var c = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent) c.persistent.Add(((GameObject)map(p.target), p.method, p.arg));
            return c;
        }

        protected void Dispatch(object[] args)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target == null) continue;
                string typeName = p.method.Contains('.') ? p.method.Substring(0, p.method.LastIndexOf('.')) : null;
                string methodName = typeName == null ? p.method : p.method.Substring(typeName.Length + 1);
                foreach (Component c in p.target.components.ToArray())
                {
                    if (typeName != null && c.GetType().Name != typeName) continue;
                    // Takes the first public method with that name and argument count and calls it
                    // only on the first matching component. A stored argument is converted to that
                    // method's parameter type. Unity instead binds each call to one exact method
                    // signature on one target object.
                    MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                        .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (p.arg != null ? 1 : args.Length) );
                    if (m == null) continue;
                    object[] a = p.arg != null ? new[] { Convert.ChangeType(p.arg, m.GetParameters()[0].ParameterType) } : args;
                    try { m.Invoke(c, a); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                    break;
                }
            }
            foreach (Delegate d in listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { Dispatch(new object[0]); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { Dispatch(new object[] { arg0 }); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { Dispatch(new object[] { arg0, arg1 }); }
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Dispatch(new object[] { arg0, arg1, arg2 }); }
    }
}
