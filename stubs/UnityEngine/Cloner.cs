// Stand-in for Unity's Object.Instantiate (engine not served here): clones a GameObject tree with every component.
// Fields are copied (public and private, base classes too); references into the original tree are pointed into the
// clone; arrays, lists and [Serializable] classes of the game are copied deeply. [NonSerialized] fields and fields of
// types Unity does not serialize (dictionaries, delegates, other classes) keep what the clone's own constructor gave
// them, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp != null) srcGo = srcComp.m_GameObject;
            if ((object)srcGo == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneObject(srcGo, null, map, pairs);
            root.m_Name = srcGo.m_Name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);

            // Place the clone, still outside the scene, then bring it in.
            Transform rt = root.m_Transform;
            Vector3 srcWorldPos = srcGo.m_Transform.position;
            Quaternion srcWorldRot = srcGo.m_Transform.rotation;
            if ((object)parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldStays && !placed)
                {
                    rt.position = srcWorldPos;
                    rt.rotation = srcWorldRot;
                }
            }
            else if (!placed)
            {
                rt.m_LocalPosition = srcWorldPos;
                rt.m_LocalRotation = srcWorldRot;
                rt.m_LocalScale = srcGo.m_Transform.lossyScale;
            }
            if (placed)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            bool asset = (object)parent != null && parent.m_GameObject.m_IsAsset;
            MarkScene(root, asset);
            if ((object)parent == null && !asset) World.AddRoot(root);
            if (!asset) World.Activate(root);

            if ((object)srcComp != null) return (Object)map[srcComp];
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.m_Name, true);
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Tag = src.m_Tag;
            dst.m_Layer = src.m_Layer;
            dst.isStatic = src.isStatic;
            dst.hideFlags = src.hideFlags;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_PlaceholderDepth = src.m_PlaceholderDepth;
            Transform st = src.m_Transform, dt = dst.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if ((object)parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy;
                try
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    continue;
                }
                Behaviour sb = c as Behaviour;
                if ((object)sb != null) ((Behaviour)copy).m_Enabled = sb.m_Enabled;
                World.Attach(dst, copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children)
                if (!child.m_GameObject.m_Destroyed) CloneObject(child.m_GameObject, dt, map, pairs);
            return dst;
        }

        static void MarkScene(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            foreach (Transform c in go.m_Transform.m_Children) MarkScene(c.m_GameObject, asset);
        }

        static bool IsCoreType(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject);
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
            {
                // Every instance field is taken, including private ones without [SerializeField],
                // so the clone gets values that Unity's Instantiate would not copy; Unity leaves
                // those at what the constructor set.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // As in Unity, [NonSerialized] fields keep the clone's own value.
                    if (f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                object value = f.GetValue(src);
                bool keep;
                object copy = CopyValue(value, map, depth, out keep);
                if (!keep) f.SetValue(dst, copy);
            }
        }

        // A [Serializable] type of the game or of a stand-in library (not the framework's, not Unity's own values).
        static bool IsGameSerializable(Type t)
        {
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return false;
            string ns = t.Namespace ?? "";
            if (t.Assembly == typeof(object).Assembly || ns == "System" || ns.StartsWith("System.")) return false;
            if (t.IsValueType && (ns == "UnityEngine" || ns.StartsWith("UnityEngine."))) return false;
            return true;
        }

        static bool IsGameSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsArray || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
            return IsGameSerializable(t);
        }

        // The copy starts from the type's own constructor when it has one, so kept fields hold their initial values.
        static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // keep = true: leave the clone's own (constructor) value.
        static object CopyValue(object value, Dictionary<object, object> map, int depth, out bool keep)
        {
            keep = false;
            // A null stays null here; Unity's serializer turns a null field of a [Serializable]
            // class type into a new instance.
            if (value == null) return null;
            Object uo = value as Object;
            if ((object)uo != null)
            {
                object mapped;
                if (map.TryGetValue(uo, out mapped)) return mapped;
                return uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (t.IsValueType)
            {
                // A game struct may hold references into the tree: copy it field by field.
                if (depth > 7 || !IsGameSerializable(t)) return value;
                object box = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, box, map, depth + 1);
                return box;
            }
            if (depth > 7)
            {
                keep = true;
                return null;
            }
            object done;
            // Through this map, an object that several fields share stays shared in the clone, and
            // cycles are kept; Unity's serializer copies each reference on its own, so two fields
            // that shared a [Serializable] instance end up with two instances.
            if (map.TryGetValue(value, out done)) return done;
            if (t.IsArray)
            {
                Array a = (Array)value;
                // A multi-dimensional array is copied shallowly, without remapping its element
                // references, whereas Unity does not serialize such arrays and the clone keeps its
                // constructor value.
                if (a.Rank != 1)
                {
                    Array same = (Array)a.Clone();
                    map[value] = same;
                    return same;
                }
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[value] = copy;
                for (int i = 0; i < a.Length; i++)
                {
                    bool k;
                    object v = CopyValue(a.GetValue(i), map, depth + 1, out k);
                    copy.SetValue(k ? a.GetValue(i) : v, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in src)
                {
                    bool k;
                    object v = CopyValue(item, map, depth + 1, out k);
                    copy.Add(k ? item : v);
                }
                return copy;
            }
            // The value's runtime type is copied, so a derived instance in a base-typed field
            // stays derived; Unity serializes by the field's declared type.
            if (IsGameSerializableClass(t))
            {
                object copy = NewInstance(t);
                map[value] = copy;
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            keep = true;
            return null;
        }
    }
}
