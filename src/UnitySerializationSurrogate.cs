/*
 * Lets .NET binary serialization handle Unity structs and NodeCanvas graph objects. GetSS builds
 * one selector that sends Node, Connection and Task types, plus eight Unity types, to a single
 * surrogate instance, and GetBinaryFormatter attaches that selector to a shared formatter. On
 * write, GetObjectData stores Vector2, Vector3, Color, Rect and Quaternion as named floats. Every
 * other object is stored as the reflected fields that FindSerilizeType accepts, plus a
 * "__fields__" list of their names. On read, SetObjectData rebuilds the structs from those floats,
 * or replays the name list through DeSerilizeField to set each field by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NodeCanvas.Framework;
using UnityEngine;


public class UnitySerializationSurrogate : ISerializationSurrogate
{
    /// <summary>
    /// Both statics are created lazily on the first request and then reused for the life of the
    /// process.
    /// </summary>
    static SurrogateSelector ss = null;
    static BinaryFormatter bf = null;
    public static BinaryFormatter GetBinaryFormatter()
    {
        if (bf == null)
        {
            bf = new BinaryFormatter();
            // The formatter only consults this surrogate because the selector is assigned here,
            // before any Serialize or Deserialize call.
            bf.SurrogateSelector = GetSS();
        }
        return bf;
    }

    public static SurrogateSelector GetSS()
    {
        if (ss == null)
        {

            ss = new SurrogateSelector();
            var Uss = new UnitySerializationSurrogate();
            // StreamingContextStates.All makes each registration apply whatever context the
            // formatter is given.
            StreamingContext sc = new StreamingContext(StreamingContextStates.All);
            Assembly curAssembly = Assembly.GetExecutingAssembly();
            // Selector lookups are keyed by exact type, so each subclass of Node, Connection or
            // Task found in the executing assembly is registered one by one. Types in other
            // assemblies are not picked up.
            Type[] types = curAssembly.GetTypes();
            foreach (var t in types)
            {
                if (t.IsSubclassOf(typeof(Node)) || t == typeof(Node))
                {
                    ss.AddSurrogate(t, sc, Uss);
                }
                else if (t.IsSubclassOf(typeof(Connection)) || t == typeof(Connection))
                {
                    ss.AddSurrogate(t, sc, Uss);
                }
                else if (t.IsSubclassOf(typeof(Task)) || t == typeof(Task))
                {
                    ss.AddSurrogate(t, sc, Uss);
                }
            }

            ss.AddSurrogate(typeof(Vector2), sc, Uss);
            ss.AddSurrogate(typeof(Vector3), sc, Uss);
            ss.AddSurrogate(typeof(GameObject), sc, Uss);
            ss.AddSurrogate(typeof(Color), sc, Uss);
            ss.AddSurrogate(typeof(Texture2D), sc, Uss);
            ss.AddSurrogate(typeof(Rect), sc, Uss);
            ss.AddSurrogate(typeof(UnityEngine.Object), sc, Uss);
            ss.AddSurrogate(typeof(Quaternion), sc, Uss);
        }
        return ss;
    }

    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        Type objType = obj.GetType();
        int deep = 0;
        if (objType == typeof(Vector2))
        {
            Vector2 v = (Vector2)obj;

            info.AddValue("x", v.x);
            info.AddValue("y", v.y);
            return;
        }
        else if (objType == typeof(Vector3))
        {
            Vector3 v = (Vector3)obj;
            info.AddValue("x", v.x);
            info.AddValue("y", v.y);
            info.AddValue("z", v.z);
            return;
        }
        else if (objType == typeof(Color))
        {
            Color v = (Color)obj;
            info.AddValue("a", v.a);
            info.AddValue("r", v.r);
            info.AddValue("g", v.g);
            info.AddValue("b", v.b);
            return;
        }
        else if (objType == typeof(Rect))
        {
            var v = (Rect)obj;
            info.AddValue("x", v.x);
            info.AddValue("y", v.y);
            info.AddValue("width", v.width);
            info.AddValue("height", v.height);
            return;
        }
        else if (objType == typeof(Quaternion))
        {
            Quaternion v = (Quaternion)obj;
            info.AddValue("x", v.x);
            info.AddValue("y", v.y);
            info.AddValue("z", v.z);
            info.AddValue("w", v.w);
            return;
        }
        // Collects the names of stored fields in the order they are written, so the reader knows
        // which entries to fetch.
        List<string> fd = new List<string>();
        GetObjectParentData(objType, obj, info, context, ref deep, fd);
        // Walks from the runtime type up through each base type, System.Object included, and
        // stores the accepted fields that each level reports.
        while (objType != typeof(System.Object))
        {
            objType = objType.BaseType;
            GetObjectParentData(objType, obj, info, context, ref deep, fd);
        }

        // Stored as an ordinary entry; SetObjectData reads it back under the same key before it
        // sets any field.
        info.AddValue("__fields__", fd);
    }

    public void GetObjectParentData(Type t, object obj, SerializationInfo info, StreamingContext context, ref int deep, List<string> fd)
    {
        SerilizeField(t, obj, info, ref deep, fd);
    }

    public void SerilizeField(Type objType, object obj, SerializationInfo info, ref int deep, List<string> fd)
    {
        deep++;
        // Private fields declared on a base type only appear once the walk reaches that base type.
        FieldInfo[] args = objType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (var k in args)
        {
            bool type = FindSerilizeType(k, obj);
            if (type)
            {
                object ov = k.GetValue(obj);
                // Passing FieldType records the declared type, so the formatter serializes the
                // value, or routes it back through the selector when that type is registered.
                info.AddValue(k.Name, ov, k.FieldType);
                fd.Add(k.Name);
            }
        }
    }

    public bool FindSerilizeType(FieldInfo k, object obj)
    {
        // Public fields are kept unless marked NonSerialized, and only when their type is a struct
        // or enum, a string, or a Serializable type. For example, a public int or Rect passes, but
        // a public field of an unmarked class does not.
        if (k.IsPublic)
        {
            if (!k.IsNotSerialized)
            {
                if (k.FieldType.IsSubclassOf(typeof(ValueType)))
                {
                    return true;
                }
                else if (k.FieldType == typeof(string))
                {
                    return true;
                }
                else if (k.FieldType.IsSerializable)
                {
                    return true;
                }
            }
        }
        else
        {
            // Non-public fields need a SerializeField or Serializable attribute. The check
            // compares exact attribute types, so attributes derived from them do not count.
            object[] attrs = k.GetCustomAttributes(false);
            foreach (var attr in attrs)
            {
                if (attr.GetType() == typeof(SerializeField))
                {
                    return true;
                }
                else if (attr.GetType() == typeof(SerializableAttribute))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void DeSerilizeField(Type objType, object obj, SerializationInfo info, ref int deep, List<string> fd)
    {
        deep++;
        foreach (var k in fd)
        {
            // The lookup starts on the runtime type. A private field declared on a base type is
            // not visible there, so the loop below searches each base type in turn.
            FieldInfo f = objType.GetField(k, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
            if (f == null)
            {
                Type ot = objType;
                while (ot != typeof(System.Object))
                {
                    ot = ot.BaseType;
                    f = ot.GetField(k, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                    if (f != null)
                    {
                        break;
                    }
                }
            }
            // A stored name with no matching field is logged and skipped, so the rest of the
            // fields are still restored.
            if (f == null)
            {
                Debug.LogErrorFormat("{0} not find {1} {2}", k, obj, objType);
                continue;
            }
            // The value is requested as the field's declared type, so it must be compatible with
            // what was stored under that name.
            object orv = info.GetValue(f.Name, f.FieldType);//通过序列化工具获取的object
            f.SetValue(obj, orv);
        }
    }

    public void SetParentObjectData(Type t, object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector, ref int deep, List<string> fd)
    {
        DeSerilizeField(t, obj, info, ref deep, fd);
    }

    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // For structs, obj arrives boxed from the formatter with its fields not yet set.
        Type objType = obj.GetType();
        int deep = 0;
        if (objType == typeof(Vector2))
        {
            // Unboxing makes a copy, so the floats are set on that copy and the copy is returned;
            // the formatter uses the returned object in place of obj.
            Vector2 v = (Vector2)obj;
            v.x = info.GetSingle("x");
            v.y = info.GetSingle("y");
            return v;
        }
        else if (objType == typeof(Vector3))
        {
            Vector3 v = (Vector3)obj;
            v.x = info.GetSingle("x");
            v.y = info.GetSingle("y");
            v.z = info.GetSingle("z");
            return v;
        }
        else if (objType == typeof(Color))
        {
            Color v = (Color)obj;
            // Channels are fetched by name, so the a-first order used on write does not matter.
            v.a = info.GetSingle("a");
            v.r = info.GetSingle("r");
            v.g = info.GetSingle("g");
            v.b = info.GetSingle("b");
            return v;
        }
        else if (objType == typeof(Rect))
        {
            Rect v = (Rect)obj;
            v.x = info.GetSingle("x");
            v.y = info.GetSingle("y");
            v.width = info.GetSingle("width");
            v.height = info.GetSingle("height");
            return v;
        }
        else if (objType == typeof(Quaternion))
        {
            Quaternion v = (Quaternion)obj;
            v.x = info.GetSingle("x");
            v.y = info.GetSingle("y");
            v.z = info.GetSingle("z");
            v.w = info.GetSingle("w");
            return v;
        }
        // SerializationInfo.GetValue throws when the entry is absent, as it is for data that
        // GetObjectData did not write.
        List<string> fd = (List<string>)info.GetValue("__fields__", typeof(List<string>));

        // Only objType is passed; fields declared on base types are found by the base-type search
        // inside DeSerilizeField.
        SetParentObjectData(objType, obj, info, context, selector, ref deep, fd);

        // Class instances are filled in place, so obj itself is returned.
        return obj;
    }
}
