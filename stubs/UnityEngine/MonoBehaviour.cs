// Stand-in for Unity's UnityEngine.MonoBehaviour (engine not served here): the base of game scripts; its messages
// (Awake, OnEnable, Start, Update...) are called by name by the frame loop (World), with Invoke and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state, kept by World.
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;
        internal bool m_StartQueued;
        internal bool m_Registered;

        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { World.Invokes.Add(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { World.Invokes.Add(this, methodName, time, repeatRate); }

        public void CancelInvoke() { World.Invokes.Cancel(this, null); }

        public void CancelInvoke(string methodName) { World.Invokes.Cancel(this, methodName); }

        public bool IsInvoking() { return World.Invokes.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return World.Invokes.IsInvoking(this, methodName); }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.CallForEnumerator(this, methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = TypeResolver.Find(className);
            // An unknown or non-ScriptableObject class name gives null here with no log. Unity
            // also prints a console message saying the instance couldn't be created.
            if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) return null;
            return CreateInstance(t);
        }
    }
}
