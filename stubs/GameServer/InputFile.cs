// Stand-in for the game's servers (not rebuilt; a plain stand-in): the input file the person running it writes
// (settings, and the rules that say what to send back for a request). The format is described in README.md here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public enum ServerKind
    {
        Login,
        Gate,
        Battle,
        Http,
    }

    /// <summary>A request as the rules see it: which server, what it is, and its decoded fields (a JSON object).</summary>
    public sealed class Request
    {
        public ServerKind Server;
        public int Opcode = -1;          // login server
        public Type MessageType;         // gate, battle
        public string Method;            // http
        public string Path;              // http, without the query
        public JsonElement Fields;       // login fields, message fields, form and query fields
    }

    /// <summary>One reply, ready to send: its bytes (a message's Serialize output, or UTF-8 text) and how to show it.</summary>
    public sealed class Reply
    {
        public ServerKind Server;
        public string Label;             // "PlayerDetailInfoRsp (3/34)", "json", "HTTP 200"
        public string Text;              // what is printed when it is sent
        public byte[] Body;
        public int DelayMs;
        public int Status = 200;         // http
        public string ContentType;       // http

        static readonly string[] MessageKeys = { "type", "fields", "delayMs", "note" };
        static readonly string[] LoginKeys = { "json", "text", "delayMs", "note" };
        static readonly string[] HttpKeys = { "status", "json", "text", "contentType", "delayMs", "note" };

        public static Reply Parse(ServerKind server, JsonElement el, string path, List<string> errors)
        {
            if (el.ValueKind != JsonValueKind.Object)
            {
                errors.Add(path + ": a reply must be an object");
                return null;
            }
            int before = errors.Count;
            string[] allowed = server == ServerKind.Login ? LoginKeys : server == ServerKind.Http ? HttpKeys : MessageKeys;
            foreach (JsonProperty p in el.EnumerateObject())
            {
                if (!allowed.Contains(p.Name))
                    errors.Add(string.Format("{0}: unknown key \"{1}\" in a {2} reply (allowed: {3})", path, p.Name, server.ToString().ToLowerInvariant(), string.Join(", ", allowed)));
            }
            Reply r = new Reply();
            r.Server = server;
            JsonElement v;
            if (el.TryGetProperty("delayMs", out v))
            {
                if (v.ValueKind != JsonValueKind.Number || !v.TryGetInt32(out r.DelayMs) || r.DelayMs < 0)
                    errors.Add(path + ".delayMs: expected a whole number of milliseconds, 0 or more");
            }
            if (server == ServerKind.Gate || server == ServerKind.Battle)
            {
                if (!el.TryGetProperty("type", out v) || v.ValueKind != JsonValueKind.String)
                {
                    errors.Add(path + ": a " + server.ToString().ToLowerInvariant() + " reply needs \"type\" (a Message class name, e.g. \"PlayerDetailInfoRsp\")");
                    return null;
                }
                Type t = MessageCatalog.Find(v.GetString());
                if (t == null)
                {
                    errors.Add(path + ".type: no Message class \"" + v.GetString() + "\" (see --list)");
                    return null;
                }
                JsonElement fields;
                el.TryGetProperty("fields", out fields);
                Message.BaseMessage m = MessageJson.Build(t, fields, path + ".fields", errors);
                if (m == null)
                    return null;
                try
                {
                    r.Body = MessageJson.Serialize(m);
                }
                catch (Exception e)
                {
                    errors.Add(path + ": " + t.Name + ".Serialize threw " + e.GetType().Name + ": " + e.Message);
                    return null;
                }
                r.Label = MessageCatalog.Describe(t);
                r.Text = MessageJson.ToJson(m);
            }
            else
            {
                JsonElement json, text;
                bool hasJson = el.TryGetProperty("json", out json);
                bool hasText = el.TryGetProperty("text", out text);
                if (hasJson && hasText)
                    errors.Add(path + ": give \"json\" or \"text\", not both");
                string body = string.Empty;
                if (hasJson)
                    body = JsonSerializer.Serialize(json, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                else if (hasText)
                {
                    if (text.ValueKind != JsonValueKind.String)
                        errors.Add(path + ".text: expected a string");
                    else
                        body = text.GetString();
                }
                else if (server == ServerKind.Login)
                    errors.Add(path + ": a login reply needs \"json\" (or \"text\")");
                r.Body = Encoding.UTF8.GetBytes(body);
                r.Text = body;
                if (server == ServerKind.Login)
                {
                    r.Label = hasJson ? "json" : "text";
                    if (r.Body.Length == 0)
                        errors.Add(path + ": an empty login reply cannot be framed for the client (it reads a zero length as no reply)");
                }
                else
                {
                    if (el.TryGetProperty("status", out v))
                    {
                        if (v.ValueKind != JsonValueKind.Number || !v.TryGetInt32(out r.Status) || r.Status < 100 || r.Status > 599)
                            errors.Add(path + ".status: expected an HTTP status code (100-599)");
                    }
                    r.ContentType = hasJson ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
                    if (el.TryGetProperty("contentType", out v))
                    {
                        if (v.ValueKind != JsonValueKind.String)
                            errors.Add(path + ".contentType: expected a string");
                        else
                            r.ContentType = v.GetString();
                    }
                    r.Label = "HTTP " + r.Status;
                }
            }
            return errors.Count == before ? r : null;
        }
    }

    public sealed class Rule
    {
        sealed class Matcher
        {
            public ServerKind Server;
            public int Opcode = -1;      // -1: any
            public Type MessageType;     // null: any
            public string Method;        // null: any
            public string Path;          // null: any
        }

        public int Index;
        public ServerKind Server;
        public string On;
        public int Times = -1;
        public bool Continue;
        public List<Reply> Send = new List<Reply>();
        readonly List<Matcher> matchers = new List<Matcher>();
        readonly List<KeyValuePair<string, JsonElement>> where = new List<KeyValuePair<string, JsonElement>>();
        int fired;

        static readonly string[] Keys = { "on", "where", "send", "times", "continue", "note" };

        public static Rule Parse(JsonElement el, int index, List<string> errors)
        {
            string path = "rules[" + index + "]";
            if (el.ValueKind != JsonValueKind.Object)
            {
                errors.Add(path + ": a rule must be an object");
                return null;
            }
            int before = errors.Count;
            foreach (JsonProperty p in el.EnumerateObject())
            {
                if (!Keys.Contains(p.Name))
                    errors.Add(string.Format("{0}: unknown key \"{1}\" (allowed: {2})", path, p.Name, string.Join(", ", Keys)));
            }
            Rule rule = new Rule();
            rule.Index = index;
            JsonElement on;
            if (!el.TryGetProperty("on", out on) || (on.ValueKind != JsonValueKind.String && on.ValueKind != JsonValueKind.Array))
            {
                errors.Add(path + ": needs \"on\": a request such as \"gate:PlayerLoginReq\", \"login:3\" or \"POST /api/auth\" (or an array of them)");
                return null;
            }
            List<string> ons = new List<string>();
            if (on.ValueKind == JsonValueKind.String)
                ons.Add(on.GetString());
            else
            {
                foreach (JsonElement o in on.EnumerateArray())
                {
                    if (o.ValueKind == JsonValueKind.String)
                        ons.Add(o.GetString());
                    else
                        errors.Add(path + ".on: every entry must be a string");
                }
            }
            if (ons.Count == 0)
            {
                errors.Add(path + ".on: names no request");
                return null;
            }
            rule.On = string.Join(", ", ons);
            for (int i = 0; i < ons.Count; i++)
            {
                Matcher m = ParseOn(ons[i], path + ".on", errors);
                if (m == null)
                    continue;
                if (rule.matchers.Count > 0 && rule.matchers[0].Server != m.Server)
                    errors.Add(path + ".on: every entry of one rule must be for the same server (" + rule.matchers[0].Server.ToString().ToLowerInvariant() + ")");
                rule.matchers.Add(m);
            }
            if (rule.matchers.Count == 0)
                return null;
            rule.Server = rule.matchers[0].Server;

            JsonElement v;
            if (el.TryGetProperty("where", out v))
            {
                if (v.ValueKind != JsonValueKind.Object)
                    errors.Add(path + ".where: expected an object of field path -> value");
                else
                    foreach (JsonProperty p in v.EnumerateObject())
                        rule.where.Add(new KeyValuePair<string, JsonElement>(p.Name, p.Value.Clone()));
            }
            if (el.TryGetProperty("times", out v))
            {
                if (v.ValueKind != JsonValueKind.Number || !v.TryGetInt32(out rule.Times) || rule.Times < 1)
                    errors.Add(path + ".times: expected a whole number, 1 or more");
            }
            if (el.TryGetProperty("continue", out v))
            {
                if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False)
                    errors.Add(path + ".continue: expected true or false");
                else
                    rule.Continue = v.ValueKind == JsonValueKind.True;
            }
            if (!el.TryGetProperty("send", out v))
                v = default(JsonElement);
            if (v.ValueKind == JsonValueKind.Object)
            {
                Reply r = Reply.Parse(rule.Server, v, path + ".send", errors);
                if (r != null)
                    rule.Send.Add(r);
            }
            else if (v.ValueKind == JsonValueKind.Array)
            {
                int i = 0;
                foreach (JsonElement r in v.EnumerateArray())
                {
                    Reply reply = Reply.Parse(rule.Server, r, path + ".send[" + i + "]", errors);
                    if (reply != null)
                        rule.Send.Add(reply);
                    i++;
                }
            }
            else if (v.ValueKind != JsonValueKind.Undefined)
                errors.Add(path + ".send: expected a reply object or an array of them");
            if (rule.Server == ServerKind.Http)
            {
                if (rule.Send.Count > 1)
                    errors.Add(path + ".send: an HTTP request gets one answer; give one reply");
                if (rule.Send.Count == 0 && errors.Count == before)
                    errors.Add(path + ".send: an HTTP rule needs its answer, e.g. {\"status\": 200, \"json\": {...}}");
                if (rule.Continue)
                    errors.Add(path + ".continue: an HTTP request gets one answer; continue is for the login, gate and battle servers");
            }
            return errors.Count == before ? rule : null;
        }

        static Matcher ParseOn(string on, string path, List<string> errors)
        {
            Matcher m = new Matcher();
            string s = on.Trim();
            int colon = s.IndexOf(':');
            string prefix = colon > 0 ? s.Substring(0, colon).Trim().ToLowerInvariant() : null;
            if (prefix == "login")
            {
                m.Server = ServerKind.Login;
                string rest = s.Substring(colon + 1).Trim();
                if (rest != "*")
                {
                    int op;
                    if (!int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out op) || op < 0 || op > 255)
                    {
                        errors.Add(path + ": \"" + on + "\": login:<opcode 0-255> or login:*");
                        return null;
                    }
                    m.Opcode = op;
                }
                return m;
            }
            if (prefix == "gate" || prefix == "battle")
            {
                m.Server = prefix == "gate" ? ServerKind.Gate : ServerKind.Battle;
                string rest = s.Substring(colon + 1).Trim();
                if (rest != "*")
                {
                    m.MessageType = MessageCatalog.Find(rest);
                    if (m.MessageType == null)
                    {
                        errors.Add(path + ": \"" + on + "\": no Message class \"" + rest + "\" (a class name, major/minor, or *; see --list)");
                        return null;
                    }
                }
                return m;
            }
            if (prefix == "http")
                s = s.Substring(colon + 1).Trim();
            m.Server = ServerKind.Http;
            string[] parts = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string method = null, target;
            if (parts.Length == 2)
            {
                method = parts[0] == "*" ? null : parts[0].ToUpperInvariant();
                target = parts[1];
            }
            else if (parts.Length == 1)
                target = parts[0];
            else
            {
                errors.Add(path + ": \"" + on + "\" is not a request (login:<opcode>, gate:<Message>, battle:<Message>, or [METHOD] /path)");
                return null;
            }
            if (target != "*" && !target.StartsWith("/", StringComparison.Ordinal))
            {
                errors.Add(path + ": \"" + on + "\" is not a request (login:<opcode>, gate:<Message>, battle:<Message>, or [METHOD] /path)");
                return null;
            }
            m.Method = method;
            m.Path = target == "*" ? null : target;
            return m;
        }

        /// <summary>Whether this rule answers the request now. Counts the firing when it does.</summary>
        public bool TryFire(Request req)
        {
            if (Times > 0 && fired >= Times)
                return false;
            bool any = false;
            foreach (Matcher m in matchers)
            {
                if (m.Server != req.Server)
                    continue;
                if (m.Server == ServerKind.Login && m.Opcode >= 0 && m.Opcode != req.Opcode)
                    continue;
                if ((m.Server == ServerKind.Gate || m.Server == ServerKind.Battle) && m.MessageType != null && m.MessageType != req.MessageType)
                    continue;
                if (m.Server == ServerKind.Http)
                {
                    if (m.Method != null && m.Method != req.Method)
                        continue;
                    if (m.Path != null && !string.Equals(m.Path.TrimEnd('/'), (req.Path ?? "").TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                        continue;
                }
                any = true;
                break;
            }
            if (!any)
                return false;
            foreach (KeyValuePair<string, JsonElement> w in where)
            {
                JsonElement actual;
                if (!Lookup(req.Fields, w.Key, out actual) || !SameValue(w.Value, actual))
                    return false;
            }
            fired++;
            return true;
        }

        /// <summary>Follows a dotted path ("baseInfo.name", "Tanks.0.id") into a JSON object.</summary>
        static bool Lookup(JsonElement root, string path, out JsonElement found)
        {
            found = root;
            foreach (string part in path.Split('.'))
            {
                if (found.ValueKind == JsonValueKind.Object)
                {
                    if (!found.TryGetProperty(part, out found))
                        return false;
                }
                else if (found.ValueKind == JsonValueKind.Array)
                {
                    int i;
                    if (!int.TryParse(part, out i) || i < 0 || i >= found.GetArrayLength())
                        return false;
                    found = found[i];
                }
                else
                    return false;
            }
            return true;
        }

        static bool SameValue(JsonElement expected, JsonElement actual)
        {
            switch (expected.ValueKind)
            {
                case JsonValueKind.String:
                    return (actual.ValueKind == JsonValueKind.String ? actual.GetString() : actual.GetRawText()) == expected.GetString();
                case JsonValueKind.Number:
                    decimal a, e;
                    if (actual.ValueKind == JsonValueKind.String)
                        return decimal.TryParse(actual.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out a) && expected.TryGetDecimal(out e) && a == e;
                    return actual.ValueKind == JsonValueKind.Number && actual.TryGetDecimal(out a) && expected.TryGetDecimal(out e) && a == e;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return actual.ValueKind == expected.ValueKind || (actual.ValueKind == JsonValueKind.String && actual.GetString() == (expected.ValueKind == JsonValueKind.True ? "true" : "false"));
                default:
                    return JsonSerializer.Serialize(expected) == JsonSerializer.Serialize(actual);
            }
        }
    }

    public sealed class ServerSetting
    {
        public bool Enabled = true;
        public int Port;
    }

    public sealed class InputFile
    {
        public string FilePath;
        public string Host = "127.0.0.1";
        public ServerSetting Login = new ServerSetting { Port = 10002 };
        public ServerSetting Gate = new ServerSetting { Port = 20000 };
        public ServerSetting Battle = new ServerSetting { Port = 20001 };
        public ServerSetting Http = new ServerSetting { Port = 8000 };
        public ServerSetting Https = new ServerSetting { Port = 443 };
        public string CertPath;          // PEM certificate, made at first start when missing
        public string KeyPath;           // PEM private key beside it
        public string CertHost = "game-service.example";
        public List<Rule> Rules = new List<Rule>();

        public static readonly JsonDocumentOptions ReadOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        static readonly string[] TopKeys = { "host", "login", "gate", "battle", "http", "rules", "note" };

        /// <summary>Reads and checks the whole file; every problem is listed in errors (the result is null then).</summary>
        public static InputFile Load(string path, List<string> errors)
        {
            InputFile f = new InputFile();
            f.FilePath = System.IO.Path.GetFullPath(path);
            string dir = System.IO.Path.GetDirectoryName(f.FilePath);
            f.CertPath = System.IO.Path.Combine(dir, "game-service.example.pem");
            f.KeyPath = System.IO.Path.Combine(dir, "game-service.example.key");
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllText(f.FilePath), ReadOptions);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                errors.Add(path + ": " + e.Message);
                return null;
            }
            using (doc)
            {
                JsonElement root = doc.RootElement;
                if (root.ValueKind != JsonValueKind.Object)
                {
                    errors.Add(path + ": the input must be a JSON object");
                    return null;
                }
                foreach (JsonProperty p in root.EnumerateObject())
                {
                    if (!TopKeys.Contains(p.Name))
                        errors.Add(string.Format("unknown key \"{0}\" (allowed: {1})", p.Name, string.Join(", ", TopKeys)));
                }
                JsonElement v;
                if (root.TryGetProperty("host", out v))
                {
                    if (v.ValueKind != JsonValueKind.String)
                        errors.Add("host: expected an address string such as \"127.0.0.1\"");
                    else
                        f.Host = v.GetString();
                }
                ReadServer(root, "login", f.Login, null, null, errors);
                ReadServer(root, "gate", f.Gate, null, null, errors);
                ReadServer(root, "battle", f.Battle, null, null, errors);
                ReadServer(root, "http", f.Http, f, dir, errors);
                if (root.TryGetProperty("rules", out v))
                {
                    if (v.ValueKind != JsonValueKind.Array)
                        errors.Add("rules: expected an array");
                    else
                    {
                        int i = 0;
                        foreach (JsonElement r in v.EnumerateArray())
                        {
                            Rule rule = Rule.Parse(r, i, errors);
                            if (rule != null)
                                f.Rules.Add(rule);
                            i++;
                        }
                    }
                }
            }
            return errors.Count == 0 ? f : null;
        }

        static void ReadServer(JsonElement root, string name, ServerSetting s, InputFile http, string dir, List<string> errors)
        {
            JsonElement el;
            if (!root.TryGetProperty(name, out el))
                return;
            if (el.ValueKind != JsonValueKind.Object)
            {
                errors.Add(name + ": expected an object such as {\"port\": " + s.Port + "}");
                return;
            }
            string[] keys = http != null ? new[] { "port", "httpsPort", "cert", "key", "certHost", "note" } : new[] { "port", "note" };
            foreach (JsonProperty p in el.EnumerateObject())
            {
                if (!keys.Contains(p.Name))
                    errors.Add(string.Format("{0}: unknown key \"{1}\" (allowed: {2})", name, p.Name, string.Join(", ", keys)));
            }
            ReadPort(el, "port", name, s, errors);
            if (http == null)
                return;
            ReadPort(el, "httpsPort", name, http.Https, errors);
            JsonElement v;
            if (el.TryGetProperty("cert", out v))
            {
                if (v.ValueKind != JsonValueKind.String)
                    errors.Add(name + ".cert: expected a file path");
                else
                {
                    http.CertPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(dir, v.GetString()));
                    http.KeyPath = System.IO.Path.ChangeExtension(http.CertPath, ".key");
                }
            }
            if (el.TryGetProperty("key", out v))
            {
                if (v.ValueKind != JsonValueKind.String)
                    errors.Add(name + ".key: expected a file path");
                else
                    http.KeyPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(dir, v.GetString()));
            }
            if (el.TryGetProperty("certHost", out v))
            {
                if (v.ValueKind != JsonValueKind.String || v.GetString().Length == 0)
                    errors.Add(name + ".certHost: expected a host name");
                else
                    http.CertHost = v.GetString();
            }
        }

        static void ReadPort(JsonElement el, string key, string name, ServerSetting s, List<string> errors)
        {
            JsonElement v;
            if (!el.TryGetProperty(key, out v))
                return;
            if (v.ValueKind == JsonValueKind.False)
            {
                s.Enabled = false;
                return;
            }
            int port;
            if (v.ValueKind != JsonValueKind.Number || !v.TryGetInt32(out port) || port < 0 || port > 65535)
            {
                errors.Add(name + "." + key + ": expected a port number (0 lets the system choose one), or false to leave it off");
                return;
            }
            s.Port = port;
        }
    }
}
