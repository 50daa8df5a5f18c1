// Stand-in of Unity's MonoBehaviour: a script; its messages (Awake, OnEnable, Start, Update...) are
// found by name by reflection, private ones too. Coroutines and Invoke timers run in Player.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name declared by the script's own classes, most derived first.
        internal static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return byName[name] = list.ToArray();
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // Calls a parameterless message; a coroutine message (IEnumerator) is started.
        internal void Message(string name)
        {
            foreach (MethodInfo m in Methods(GetType(), name))
            {
                if (m.GetParameters().Length != 0) continue;
                IEnumerator e = Call(m, this, null) as IEnumerator;
                if (e != null && !destroyed) StartCoroutine(e);
                return;
            }
        }

        // SendMessage delivery: a method with no parameter, or one that takes the value.
        internal bool Receive(string name, object value)
        {
            foreach (MethodInfo m in Methods(GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? ps[0].ParameterType.IsValueType : !ps[0].ParameterType.IsInstanceOfType(value))) continue;
                IEnumerator e = Call(m, this, ps.Length == 0 ? null : new[] { value }) as IEnumerator;
                if (e != null && !destroyed) StartCoroutine(e);
                return true;
            }
            return false;
        }

        // Awake on first activation, then OnEnable/OnDisable as the object and script switch.
        internal void Refresh()
        {
            if (destroyed || go.asset) return;
            if (go.activeInHierarchy && !awoken)
            {
                awoken = true;
                Message("Awake");
                if (destroyed) return;
            }
            bool act = go.activeInHierarchy;
            if (act && enabledFlag && !on) { on = true; Message("OnEnable"); }
            else if (!(act && enabledFlag) && on) { on = false; Message("OnDisable"); }
            if (!act) Player.StopCoroutines(this, null, false);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (MethodInfo m in Methods(GetType(), methodName))
            {
                IEnumerator e = Call(m, this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
                if (e != null) return Begin(e, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        Coroutine Begin(IEnumerator routine, string method)
        {
            if (!go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, method, false);
            Player.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName, false); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { Player.StopCoroutines(this, null, false); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutine c = new Coroutine(this, Timer(methodName, time, repeatRate), methodName, true);
            Player.routines.Add(c);
            c.Step();
        }

        IEnumerator Timer(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Message(methodName);
                if (repeatRate <= 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public void CancelInvoke() { Player.StopCoroutines(this, null, true); }
        public void CancelInvoke(string methodName) { Player.StopCoroutines(this, methodName, true); }

        public bool IsInvoking(string methodName)
        {
            return Player.routines.Exists(c => c.owner == this && c.invoke && !c.done && c.method == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
