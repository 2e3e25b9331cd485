// Stand-in for the game's servers (not rebuilt; a plain stand-in): the login ("IP") server and the gate and battle
// servers. Each reads length-prefixed frames, prints what the client sent, and sends back what the input's rules say.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public abstract class TcpServer
    {
        public readonly ServerKind Kind;
        protected readonly Host host;
        protected readonly LineLog log;
        readonly TcpListener listener;
        readonly List<Connection> connections = new List<Connection>();
        int nextId;

        protected TcpServer(ServerKind kind, Host host, LineLog log, IPAddress address, int port)
        {
            Kind = kind;
            this.host = host;
            this.log = log;
            listener = new TcpListener(address, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Name = Kind + " accept";
            t.Start();
        }

        public void Stop()
        {
            try
            {
                listener.Stop();
            }
            catch (Exception)
            {
            }
            foreach (Connection c in Open())
                c.Close("server stopped");
        }

        public List<Connection> Open()
        {
            lock (connections)
            {
                return new List<Connection>(connections);
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Connection c = new Connection(Kind, Interlocked.Increment(ref nextId), client, log);
                lock (connections)
                {
                    connections.Add(c);
                }
                c.Closed += x =>
                {
                    lock (connections)
                    {
                        connections.Remove(x);
                    }
                };
                log.Line(c.Name, "connected from " + c.Remote);
                Thread t = new Thread(() => ReadLoop(c));
                t.IsBackground = true;
                t.Name = c.Name + " reader";
                t.Start();
            }
        }

        void ReadLoop(Connection c)
        {
            try
            {
                while (c.IsOpen)
                {
                    string error;
                    byte[] body = Framing.ReadFrame(c.Stream, out error);
                    if (body == null)
                    {
                        if (error != null)
                            log.Line(c.Name, "framing error: " + error);
                        c.Close(error == null ? "client closed" : "framing error");
                        return;
                    }
                    OnFrame(c, body);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                c.Close(c.IsOpen ? "read failed: " + e.Message : "closed");
            }
            catch (Exception e)
            {
                log.Line(c.Name, "internal error, connection closed: " + e);
                c.Close("internal error");
            }
        }

        protected abstract void OnFrame(Connection c, byte[] body);

        protected static JsonElement Parse(string json)
        {
            using (JsonDocument d = JsonDocument.Parse(json))
            {
                return d.RootElement.Clone();
            }
        }
    }

    /// <summary>
    /// The login ("IP") server: the client sends [int32 BE N][N bytes] whose first byte is an opcode, written with the
    /// BitStream stand-in's plain writes (uint32 big-endian, strings as uint16 big-endian length + UTF-8); the replies
    /// are UTF-8 JSON text in the same framing.
    /// </summary>
    public sealed class LoginServer : TcpServer
    {
        public LoginServer(Host host, LineLog log, IPAddress address, int port)
            : base(ServerKind.Login, host, log, address, port)
        {
        }

        protected override void OnFrame(Connection c, byte[] body)
        {
            Request req = new Request();
            req.Server = ServerKind.Login;
            string fields = Decode(body, out req.Opcode);
            req.Fields = Parse(fields);
            log.Line(c.Name, "recv opcode " + (req.Opcode < 0 ? "(none)" : req.Opcode.ToString()) + " " + fields);
            host.Answer(req, c);
        }

        /// <summary>
        /// The request's fields as JSON. Known layouts: 3 = user id / token request (UIIPServer.Send_ID_PLAYER_GETID):
        /// channel, serverId, uuid; 7 = SDK sign-in (UIIPServerForSDK): kind, authCode; 1 = server-list request, assumed
        /// here to be [byte 1][uint32 channel] (IPServerManager is not written yet). Bytes no layout explains are shown
        /// as "rest" (hex).
        /// </summary>
        static string Decode(byte[] body, out int opcode)
        {
            opcode = -1;
            Dictionary<string, object> f = new Dictionary<string, object>();
            int at = 0;
            string error = null;
            if (body.Length == 0)
                error = "empty frame";
            else
            {
                opcode = body[0];
                at = 1;
                switch (opcode)
                {
                    case 3:
                        error = U32(body, ref at, "channel", f) ?? U32(body, ref at, "serverId", f) ?? Str(body, ref at, "uuid", f);
                        break;
                    case 7:
                        error = U8(body, ref at, "kind", f) ?? Str(body, ref at, "authCode", f);
                        break;
                    case 1:
                        error = U32(body, ref at, "channel", f);
                        break;
                }
            }
            if (at < body.Length)
                f["rest"] = Framing.Hex(body, at, body.Length - at);
            if (error != null)
                f["error"] = error;
            return JsonSerializer.Serialize(f, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        static string U8(byte[] b, ref int at, string name, Dictionary<string, object> f)
        {
            if (at + 1 > b.Length)
                return "truncated before " + name;
            f[name] = b[at];
            at += 1;
            return null;
        }

        static string U32(byte[] b, ref int at, string name, Dictionary<string, object> f)
        {
            if (at + 4 > b.Length)
                return "truncated before " + name;
            f[name] = Framing.ReadUInt32BE(b, at);
            at += 4;
            return null;
        }

        static string Str(byte[] b, ref int at, string name, Dictionary<string, object> f)
        {
            if (at + 2 > b.Length)
                return "truncated before " + name;
            int n = b[at] << 8 | b[at + 1];
            if (at + 2 + n > b.Length)
                return name + " says " + n + " bytes but " + (b.Length - at - 2) + " follow";
            f[name] = Encoding.UTF8.GetString(b, at + 2, n);
            at += 2 + n;
            return null;
        }
    }

    /// <summary>
    /// The gate or battle server, with the framing the game's SocketManager uses: client to server
    /// [int32 BE N][uint32 BE funcId][byte power_cost][message bytes] (N counts all after the first 4 bytes); server to
    /// client [int32 BE N][message bytes]. Message bytes are what a Message class's Serialize writes.
    /// </summary>
    public sealed class MessageServer : TcpServer
    {
        public MessageServer(ServerKind kind, Host host, LineLog log, IPAddress address, int port)
            : base(kind, host, log, address, port)
        {
        }

        protected override void OnFrame(Connection c, byte[] body)
        {
            if (body.Length < 5)
            {
                log.Line(c.Name, "recv a frame of " + body.Length + " byte(s), too short for funcId and power_cost: " + Framing.Hex(body));
                return;
            }
            uint funcId = Framing.ReadUInt32BE(body, 0);
            byte power = body[4];
            byte[] message = new byte[body.Length - 5];
            Buffer.BlockCopy(body, 5, message, 0, message.Length);
            byte major;
            short minor;
            string note;
            bool complete;
            Message.BaseMessage m = MessageJson.Decode(message, out major, out minor, out note, out complete);
            string head = string.Format("funcId={0} power_cost={1}", funcId, power);
            if (m == null)
            {
                log.Line(c.Name, "recv ? " + head + " " + note + "; bytes: " + Framing.Hex(message));
                return;
            }
            string fields = MessageJson.ToJson(m);
            log.Line(c.Name, "recv " + MessageCatalog.Describe(m.GetType()) + " " + head + " " + fields + (note == null ? "" : "  (" + note + ")"));
            if (!complete)
            {
                log.Line(c.Name, "  bytes: " + Framing.Hex(message) + "  (a malformed request is not answered)");
                return;
            }
            Request req = new Request();
            req.Server = Kind;
            req.MessageType = m.GetType();
            req.Fields = Parse(fields);
            host.Answer(req, c);
        }
    }
}
