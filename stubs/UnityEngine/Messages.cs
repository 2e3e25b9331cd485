// Stand-in for Unity's script message dispatch (engine not served here): finds a message method by NAME at any access
// level on the script's type or its base types (most derived first) and calls it, logging exceptions as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly MethodInfo[] s_None = new MethodInfo[0];

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        // Every method of that name the script can receive, most derived type first.
        internal static MethodInfo[] FindAll(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_Cache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    bool byRef = false;
                    foreach (ParameterInfo p in m.GetParameters()) if (p.ParameterType.IsByRef) byRef = true;
                    if (byRef) continue;
                    // An override is already represented by the most derived declaration.
                    bool shadowed = false;
                    foreach (MethodInfo seen in list)
                        if (seen.GetBaseDefinition() == m.GetBaseDefinition() && m.IsVirtual) shadowed = true;
                    if (!shadowed) list.Add(m);
                }
            }
            found = list.Count == 0 ? s_None : list.ToArray();
            byName[name] = found;
            return found;
        }

        // The method a message with 'argCount' arguments goes to (Unity also accepts a receiver without the argument).
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            MethodInfo[] all = FindAll(type, name);
            foreach (MethodInfo m in all) if (m.GetParameters().Length == argCount) return m;
            foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
            return all.Length > 0 ? all[0] : null;
        }

        internal static bool Has(object target, string name) { return FindAll(target.GetType(), name).Length > 0; }

        static object[] BuildArgs(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            object[] real = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                if (args != null && i < args.Length) real[i] = args[i];
                else if (ps[i].HasDefaultValue) real[i] = ps[i].DefaultValue;
                else real[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            }
            return real;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, BuildArgs(m, args));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": " + e.Message);
            }
            return null;
        }

        // Calls the message if the script has it; returns what it returned (null when it has none).
        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            return Invoke(m, target, args);
        }

        // SendMessage's delivery: true when the script has a receiver.
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, value == null ? 0 : 1);
            if (m == null) return false;
            Invoke(m, mb, value == null ? null : new object[] { value });
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, value == null ? 0 : 1);
            if (m == null) return null;
            return Invoke(m, mb, value == null ? null : new object[] { value }) as IEnumerator;
        }
    }
}
