// Stand-in for the game's servers (not rebuilt; a plain stand-in): the (major, minor) -> class table of the game's own
// Message.* classes, found by reflection over the game assembly (each class's parameterless constructor sets its header).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GameServer
{
    public static class MessageCatalog
    {
        static readonly Dictionary<int, Type> byHeader = new Dictionary<int, Type>();
        static readonly Dictionary<string, Type> byName = new Dictionary<string, Type>(StringComparer.Ordinal);
        static readonly List<string> clashes = new List<string>();
        static bool built;
        static readonly object gate = new object();

        /// <summary>Header key: major * 65536 + (ushort)minor.</summary>
        static int Key(byte major, short minor)
        {
            return major * 65536 + (ushort)minor;
        }

        static void Build()
        {
            lock (gate)
            {
                if (built)
                    return;
                Assembly game = typeof(Message.BaseMessage).Assembly;
                Type[] types;
                try
                {
                    types = game.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types.OrderBy(t => t.FullName, StringComparer.Ordinal))
                {
                    if (t.IsAbstract || !typeof(Message.BaseMessage).IsAssignableFrom(t) || t == typeof(Message.BaseMessage))
                        continue;
                    if (t.GetConstructor(Type.EmptyTypes) == null)
                        continue;
                    Message.BaseMessage m;
                    try
                    {
                        m = (Message.BaseMessage)Activator.CreateInstance(t);
                    }
                    catch (Exception e)
                    {
                        clashes.Add(t.FullName + ": constructor threw " + e.GetBaseException().Message);
                        continue;
                    }
                    // The five major bases (Message.System, Battle, Logic, DB, SocialServer) leave the header at 0/0.
                    if (m.majorCmd == 0 && m.minorCmd == 0)
                        continue;
                    int key = Key(m.majorCmd, m.minorCmd);
                    Type other;
                    if (byHeader.TryGetValue(key, out other))
                        clashes.Add(string.Format("{0}/{1}: {2} and {3} (the first is used to decode)", m.majorCmd, m.minorCmd, other.FullName, t.FullName));
                    else
                        byHeader[key] = t;
                    string name = t.Namespace == "Message" ? t.Name : t.FullName;
                    if (byName.ContainsKey(name))
                        clashes.Add("name " + name + " is declared twice");
                    else
                        byName[name] = t;
                }
                built = true;
            }
        }

        public static Type Find(byte major, short minor)
        {
            Build();
            Type t;
            return byHeader.TryGetValue(Key(major, minor), out t) ? t : null;
        }

        /// <summary>A class by its name in namespace Message ("PlayerLoginReq"), its full name, or its header ("3/66").</summary>
        public static Type Find(string name)
        {
            Build();
            if (string.IsNullOrEmpty(name))
                return null;
            Type t;
            if (byName.TryGetValue(name, out t))
                return t;
            if (name.StartsWith("Message.", StringComparison.Ordinal) && byName.TryGetValue(name.Substring(8), out t))
                return t;
            string[] parts = name.Split('/');
            byte major;
            short minor;
            if (parts.Length == 2 && byte.TryParse(parts[0], out major) && short.TryParse(parts[1], out minor))
                return Find(major, minor);
            return null;
        }

        public static void Header(Type t, out byte major, out short minor)
        {
            Message.BaseMessage m = (Message.BaseMessage)Activator.CreateInstance(t);
            major = m.majorCmd;
            minor = m.minorCmd;
        }

        public static string Describe(Type t)
        {
            byte major;
            short minor;
            Header(t, out major, out minor);
            return string.Format("{0} ({1}/{2})", t.Namespace == "Message" ? t.Name : t.FullName, major, minor);
        }

        public static int Count
        {
            get
            {
                Build();
                return byHeader.Count;
            }
        }

        public static IList<string> Clashes
        {
            get
            {
                Build();
                return clashes;
            }
        }

        /// <summary>Every class, one a line, sorted by header: "3/66 PlayerLoginReq".</summary>
        public static string List()
        {
            Build();
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<int, Type> kv in byHeader.OrderBy(kv => kv.Key))
                sb.AppendLine(string.Format("{0}/{1} {2}", kv.Key >> 16, (short)(kv.Key & 0xFFFF), kv.Value.Namespace == "Message" ? kv.Value.Name : kv.Value.FullName));
            return sb.ToString();
        }
    }
}
