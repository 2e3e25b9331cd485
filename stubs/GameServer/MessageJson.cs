// Stand-in for the game's servers (not rebuilt; a plain stand-in): turns the game's Message.*/Struct.* objects into JSON
// text for printing, and builds them from the input file's JSON field values by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public static class MessageJson
    {
        const int MaxDepth = 32;

        /// <summary>The public instance fields a message or struct is made of; a message's header (majorCmd, minorCmd) is left out.</summary>
        public static FieldInfo[] Fields(Type t)
        {
            List<FieldInfo> own = new List<FieldInfo>();
            // Base class fields first, then each subclass's, each in declaration order.
            Stack<Type> chain = new Stack<Type>();
            for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
                chain.Push(c);
            foreach (Type c in chain)
            {
                foreach (FieldInfo f in c.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (c == typeof(Message.BaseMessage))
                        continue;
                    own.Add(f);
                }
            }
            return own.ToArray();
        }

        // ---------------- objects -> JSON ----------------

        /// <summary>The fields of a message or struct as a compact JSON object.</summary>
        public static string ToJson(object value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    WriteValue(w, value, 0);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void WriteValue(Utf8JsonWriter w, object value, int depth)
        {
            if (value == null)
            {
                w.WriteNullValue();
                return;
            }
            if (depth > MaxDepth)
            {
                w.WriteStringValue("...");
                return;
            }
            Type t = value.GetType();
            if (value is RakNet.RakString || value is string || value is char)
                w.WriteStringValue(value.ToString());
            else if (value is bool)
                w.WriteBooleanValue((bool)value);
            else if (t.IsEnum)
                w.WriteStringValue(value.ToString());
            else if (value is float || value is double || value is decimal)
                w.WriteNumberValue(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
            else if (t.IsPrimitive)
                w.WriteRawValue(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                    WriteValue(w, item, depth + 1);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                foreach (FieldInfo f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(value), depth + 1);
                }
                w.WriteEndObject();
            }
        }

        /// <summary>A template of a type's fields (zero, "", {...}, [ {...} ]) for --describe.</summary>
        public static string Template(Type t)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    WriteTemplate(w, t, 0);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void WriteTemplate(Utf8JsonWriter w, Type t, int depth)
        {
            if (t == typeof(RakNet.RakString) || t == typeof(string))
                w.WriteStringValue("");
            else if (t == typeof(bool))
                w.WriteBooleanValue(false);
            else if (t.IsEnum)
                w.WriteStringValue(string.Join("|", Enum.GetNames(t)));
            else if (t.IsPrimitive || t == typeof(decimal))
                w.WriteNumberValue(0);
            else if (ElementType(t) != null)
            {
                w.WriteStartArray();
                if (depth < MaxDepth)
                    WriteTemplate(w, ElementType(t), depth + 1);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                if (depth < MaxDepth)
                {
                    foreach (FieldInfo f in Fields(t))
                    {
                        w.WritePropertyName(f.Name);
                        WriteTemplate(w, f.FieldType, depth + 1);
                    }
                }
                w.WriteEndObject();
            }
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return t.GetGenericArguments()[0];
            return null;
        }

        // ---------------- JSON -> objects ----------------

        /// <summary>
        /// A new instance of message type t with the given fields (a JSON object, or null/undefined for none) set by
        /// reflection. Every problem is added to errors, named by path; the result is null when there was one.
        /// </summary>
        public static Message.BaseMessage Build(Type t, JsonElement fields, string path, List<string> errors)
        {
            int before = errors.Count;
            Message.BaseMessage m = (Message.BaseMessage)Activator.CreateInstance(t);
            if (fields.ValueKind == JsonValueKind.Object)
                SetFields(m, fields, path, errors);
            else if (fields.ValueKind != JsonValueKind.Undefined && fields.ValueKind != JsonValueKind.Null)
                errors.Add(path + ": \"fields\" must be an object");
            return errors.Count == before ? m : null;
        }

        static void SetFields(object target, JsonElement obj, string path, List<string> errors)
        {
            Type t = target.GetType();
            FieldInfo[] fields = Fields(t);
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f == null)
                {
                    FieldInfo[] loose = fields.Where(x => string.Equals(x.Name, p.Name, StringComparison.OrdinalIgnoreCase)).ToArray();
                    if (loose.Length == 1)
                        f = loose[0];
                }
                string here = path + "." + p.Name;
                if (f == null)
                {
                    errors.Add(string.Format("{0}: {1} has no field \"{2}\" (it has: {3})", here, TypeName(t), p.Name,
                        fields.Length == 0 ? "none" : string.Join(", ", fields.Select(x => x.Name))));
                    continue;
                }
                object current = f.GetValue(target);
                object value;
                if (Convert(f.FieldType, p.Value, current, here, errors, 0, out value))
                    f.SetValue(target, value);
            }
        }

        static string TypeName(Type t)
        {
            return t.FullName == null ? t.Name : t.FullName.Replace('+', '.');
        }

        static bool Convert(Type t, JsonElement el, object current, string path, List<string> errors, int depth, out object value)
        {
            value = null;
            if (depth > MaxDepth)
            {
                errors.Add(path + ": nested too deep");
                return false;
            }
            if (el.ValueKind == JsonValueKind.Null)
            {
                if (t.IsValueType)
                {
                    errors.Add(path + ": null for a " + t.Name);
                    return false;
                }
                // A message's RakString and list fields must not be null when it is serialized: null means "empty".
                value = t == typeof(RakNet.RakString) ? new RakNet.RakString() : (ElementType(t) != null || IsStruct(t)) ? Activator.CreateInstance(t, t.IsArray ? new object[] { 0 } : new object[0]) : null;
                return true;
            }
            if (t == typeof(RakNet.RakString) || t == typeof(string))
            {
                string s;
                if (el.ValueKind == JsonValueKind.String)
                    s = el.GetString();
                else if (el.ValueKind == JsonValueKind.Number || el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False)
                    s = el.GetRawText();
                else
                {
                    errors.Add(path + ": expected a string for " + t.Name + ", got " + el.ValueKind);
                    return false;
                }
                if (t == typeof(string))
                    value = s;
                else
                {
                    RakNet.RakString rs = new RakNet.RakString();
                    rs.CopyData(s);
                    value = rs;
                }
                return true;
            }
            if (t == typeof(bool))
            {
                if (el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False)
                {
                    value = el.ValueKind == JsonValueKind.True;
                    return true;
                }
                if (el.ValueKind == JsonValueKind.Number && (el.GetRawText() == "0" || el.GetRawText() == "1"))
                {
                    value = el.GetRawText() == "1";
                    return true;
                }
                errors.Add(path + ": expected true or false, got " + el.GetRawText());
                return false;
            }
            if (t.IsEnum)
            {
                if (el.ValueKind == JsonValueKind.String)
                {
                    try
                    {
                        value = Enum.Parse(t, el.GetString(), true);
                        return true;
                    }
                    catch (ArgumentException)
                    {
                        errors.Add(path + ": " + t.Name + " has no value " + el.GetString() + " (" + string.Join(", ", Enum.GetNames(t)) + ")");
                        return false;
                    }
                }
                object raw;
                if (!Number(Enum.GetUnderlyingType(t), el, path, errors, out raw))
                    return false;
                value = Enum.ToObject(t, raw);
                return true;
            }
            if (t.IsPrimitive || t == typeof(decimal))
                return Number(t, el, path, errors, out value);
            Type element = ElementType(t);
            if (element != null)
            {
                if (el.ValueKind != JsonValueKind.Array)
                {
                    errors.Add(path + ": expected an array for " + TypeName(t) + ", got " + el.ValueKind);
                    return false;
                }
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                int i = 0;
                bool ok = true;
                foreach (JsonElement item in el.EnumerateArray())
                {
                    object v;
                    if (Convert(element, item, null, path + "[" + i + "]", errors, depth + 1, out v))
                        list.Add(v);
                    else
                        ok = false;
                    i++;
                }
                if (!ok)
                    return false;
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(element, list.Count);
                    list.CopyTo(a, 0);
                    value = a;
                }
                else
                    value = list;
                return true;
            }
            if (IsStruct(t))
            {
                if (el.ValueKind != JsonValueKind.Object)
                {
                    errors.Add(path + ": expected an object for " + TypeName(t) + ", got " + el.ValueKind);
                    return false;
                }
                object target = current ?? Activator.CreateInstance(t);
                int before = errors.Count;
                SetFields(target, el, path, errors);
                value = target;
                return errors.Count == before;
            }
            errors.Add(path + ": a field of type " + TypeName(t) + " cannot be set from the input");
            return false;
        }

        /// <summary>A class or struct with a parameterless constructor: Struct.* payloads and the like.</summary>
        static bool IsStruct(Type t)
        {
            return (t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) || (t.IsValueType && !t.IsPrimitive && !t.IsEnum);
        }

        static bool Number(Type t, JsonElement el, string path, List<string> errors, out object value)
        {
            value = null;
            string text;
            if (el.ValueKind == JsonValueKind.Number)
                text = el.GetRawText();
            else if (el.ValueKind == JsonValueKind.String)
                text = el.GetString().Trim();
            else
            {
                errors.Add(path + ": expected a number for " + t.Name + ", got " + el.ValueKind);
                return false;
            }
            try
            {
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                    value = System.Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                else if (t == typeof(char))
                    value = (char)ushort.Parse(text, CultureInfo.InvariantCulture);
                else
                {
                    bool negative = text.StartsWith("-", StringComparison.Ordinal);
                    if (negative)
                        value = System.Convert.ChangeType(long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                    else
                        value = System.Convert.ChangeType(ulong.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                errors.Add(string.Format("{0}: {1} is not a {2} ({3})", path, el.GetRawText(), t.Name, e.GetType().Name == "OverflowException" ? "out of range" : "not a whole number"));
                return false;
            }
        }

        // ---------------- wire ----------------

        /// <summary>The message's own Serialize: header (majorCmd, minorCmd) then its fields.</summary>
        public static byte[] Serialize(Message.BaseMessage m)
        {
            RakNet.BitStream bs = new RakNet.BitStream();
            m.Serialize(bs);
            return bs.GetData();
        }

        /// <summary>
        /// Reads the header with BaseMessage.Unserialize, then the class's own Unserialize for the body. Returns the
        /// message (null for an unknown header or a short header); note says what went wrong, or is null; complete is
        /// true when the whole body was read (bytes left after it are only noted).
        /// </summary>
        public static Message.BaseMessage Decode(byte[] bytes, out byte major, out short minor, out string note, out bool complete)
        {
            complete = false;
            major = 0;
            minor = 0;
            note = null;
            RakNet.BitStream bs = new RakNet.BitStream();
            bs.SetData(bytes);
            Message.BaseMessage header = new Message.BaseMessage();
            if (!header.Unserialize(bs))
            {
                note = "no complete header (majorCmd, minorCmd)";
                return null;
            }
            major = header.majorCmd;
            minor = header.minorCmd;
            Type t = MessageCatalog.Find(major, minor);
            if (t == null)
            {
                note = string.Format("unknown header {0}/{1}", major, minor);
                return null;
            }
            Message.BaseMessage m = (Message.BaseMessage)Activator.CreateInstance(t);
            bool ok;
            try
            {
                ok = m.Unserialize(bs);
            }
            catch (Exception e)
            {
                note = "Unserialize threw " + e.GetType().Name + ": " + e.Message;
                return m;
            }
            complete = ok;
            if (!ok)
                note = "body truncated or malformed (Unserialize returned false; fields shown as far as read)";
            else
            {
                // What the body read left over, counted in whole bytes (GetData pads the last byte).
                RakNet.BitStream probe = new RakNet.BitStream();
                m.Serialize(probe);
                int used = (int)probe.GetNumberOfBytesUsed();
                if (used < bytes.Length)
                    note = (bytes.Length - used) + " byte(s) after the body not read";
            }
            return m;
        }
    }
}
