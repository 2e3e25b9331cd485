// Stand-in for NGUI's EventDelegate (NGUI is not served here): a callback kept in the onClick/onChange/onSubmit/
// onFinished lists of NGUI's controls and tweens. It is made from a delegate, or from a script and a method name
// (the form a scene stores); Execute calls it. Equal callbacks are equal delegates, so Add does not double them
// and Remove finds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // The stored form: a script and the name of one of its methods without parameters.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    [NonSerialized] Callback mCachedCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    Callback Resolve()
    {
        if (mCachedCallback != null) return mCachedCallback;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
        for (Type t = mTarget.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (m != null && m.ReturnType == typeof(void))
            {
                mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
                return mCachedCallback;
            }
        }
        Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
        return null;
    }

    // Calls the callback; false when there is nothing to call (no callback, or its script was destroyed).
    public bool Execute()
    {
        if ((object)mTarget != null && mTarget == null) return false;
        Callback call = Resolve();
        if (call == null) return false;
        call();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try
                {
                    del.Execute();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            // A callback may have removed itself or others: go on from where this one stands now.
            int at = i < list.Count && ReferenceEquals(list[i], del) ? i : list.IndexOf(del);
            i = at < 0 ? i : at + 1;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.Equals(callback)) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return mCachedCallback == null && (object)mTarget == null;
        Callback call = obj as Callback;
        if (call != null)
        {
            if (mCachedCallback != null) return mCachedCallback.Equals(call);
            return ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
        }
        EventDelegate other = obj as EventDelegate;
        if (other == null) return false;
        if (ReferenceEquals(other, this)) return true;
        if (mCachedCallback != null && other.mCachedCallback != null) return mCachedCallback.Equals(other.mCachedCallback);
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName && (object)mTarget != null;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

    public override string ToString()
    {
        if ((object)mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mMethodName ?? "[delegate]";
    }
}
