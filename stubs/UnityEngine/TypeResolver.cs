// Stand-in for Unity's script type lookup (engine not served here): finds a type by full or simple name over every
// loaded assembly, the game's "Assembly-CSharp" first (prefab descriptions, ScriptableObject.CreateInstance(name)).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeResolver
    {
        static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name) { return Find(name, typeof(object)); }

        // The type of that name deriving from 'baseType' (full name first, then simple name).
        internal static Type Find(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Type found;
            string key = baseType.FullName + "|" + name;
            if (s_Cache.TryGetValue(key, out found) && found != null) return found;
            EnsureGameAssembly();
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            assemblies.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(name, false);
                if (t != null && baseType.IsAssignableFrom(t)) { found = t; break; }
            }
            if (found == null)
            {
                foreach (Assembly a in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t != null && t.Name == name && !t.IsNested && baseType.IsAssignableFrom(t)) { found = t; break; }
                    }
                    if (found != null) break;
                }
            }
            if (found != null) s_Cache[key] = found;
            return found;
        }

        static bool s_TriedGame;

        // The game's assembly may not be loaded yet when a prefab names its scripts.
        static void EnsureGameAssembly()
        {
            if (s_TriedGame) return;
            s_TriedGame = true;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == "Assembly-CSharp") return;
            try
            {
                Assembly.Load(new AssemblyName("Assembly-CSharp"));
            }
            catch (Exception)
            {
            }
        }

        static int Rank(Assembly a)
        {
            string n = a.GetName().Name;
            if (n == "Assembly-CSharp") return 0;
            if (n == "Stubs") return 1;
            if (n.StartsWith("System") || n == "mscorlib" || n == "netstandard") return 3;
            return 2;
        }
    }
}
