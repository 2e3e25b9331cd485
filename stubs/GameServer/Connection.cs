// Stand-in for the game's servers (not rebuilt; a plain stand-in): one accepted TCP connection of the login, gate or
// battle server, with its own writer thread so that replies (and their delays) go out in order.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public sealed class Connection
    {
        sealed class Outgoing
        {
            public byte[] Frame;
            public int DelayMs;
            public string What;
        }

        public readonly ServerKind Server;
        public readonly int Id;
        public readonly string Name;
        public readonly string Remote;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly BlockingCollection<Outgoing> queue = new BlockingCollection<Outgoing>();
        readonly LineLog log;
        int closed;

        public event Action<Connection> Closed;

        public Connection(ServerKind server, int id, TcpClient client, LineLog log)
        {
            Server = server;
            Id = id;
            Name = server.ToString().ToLowerInvariant() + "#" + id;
            this.client = client;
            this.log = log;
            client.NoDelay = true;
            stream = client.GetStream();
            Remote = client.Client.RemoteEndPoint == null ? "?" : client.Client.RemoteEndPoint.ToString();
            Thread writer = new Thread(WriteLoop);
            writer.IsBackground = true;
            writer.Name = Name + " writer";
            writer.Start();
        }

        public Stream Stream
        {
            get { return stream; }
        }

        public bool IsOpen
        {
            get { return closed == 0; }
        }

        /// <summary>Frames body as [int32 big-endian length][body] and queues it; what is printed when it goes out.</summary>
        public void Send(byte[] body, int delayMs, string what)
        {
            if (closed != 0)
                return;
            try
            {
                queue.Add(new Outgoing { Frame = Framing.Frame(body), DelayMs = delayMs, What = what });
            }
            catch (InvalidOperationException)
            {
            }
        }

        void WriteLoop()
        {
            try
            {
                foreach (Outgoing o in queue.GetConsumingEnumerable())
                {
                    if (o.DelayMs > 0)
                        Thread.Sleep(o.DelayMs);
                    if (closed != 0)
                        break;
                    stream.Write(o.Frame, 0, o.Frame.Length);
                    stream.Flush();
                    log.Line(Name, "sent " + o.What);
                }
            }
            catch (Exception e)
            {
                if (closed == 0)
                    log.Line(Name, "send failed: " + e.Message);
                Close("send failed");
            }
        }

        public void Close(string why)
        {
            if (Interlocked.Exchange(ref closed, 1) != 0)
                return;
            queue.CompleteAdding();
            try
            {
                client.Close();
            }
            catch (Exception)
            {
            }
            log.Line(Name, "closed (" + why + ")");
            Action<Connection> handler = Closed;
            if (handler != null)
                handler(this);
        }
    }

    public static class Framing
    {
        /// <summary>Largest frame accepted from a client; anything bigger is taken for a framing error.</summary>
        public const int MaxFrame = 16 * 1024 * 1024;

        public static byte[] Frame(byte[] body)
        {
            byte[] frame = new byte[4 + body.Length];
            WriteInt32BE(frame, 0, body.Length);
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            return frame;
        }

        public static void WriteInt32BE(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        public static uint ReadUInt32BE(byte[] b, int at)
        {
            return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
        }

        /// <summary>Fills buf; false when the stream ends first (at a frame boundary when got is 0).</summary>
        public static bool ReadExactly(Stream s, byte[] buf, out int got)
        {
            got = 0;
            while (got < buf.Length)
            {
                int n = s.Read(buf, got, buf.Length - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }

        /// <summary>Reads one [int32 big-endian N][N bytes] frame. Null at a clean end; error says why otherwise.</summary>
        public static byte[] ReadFrame(Stream s, out string error)
        {
            error = null;
            byte[] head = new byte[4];
            int got;
            if (!ReadExactly(s, head, out got))
            {
                if (got != 0)
                    error = "the stream ended inside a length prefix (" + got + " of 4 bytes)";
                return null;
            }
            int n = (int)ReadUInt32BE(head, 0);
            if (n < 0 || n > MaxFrame)
            {
                error = "length prefix " + n + " (bytes " + Hex(head) + ") is not a frame length";
                return null;
            }
            byte[] body = new byte[n];
            if (!ReadExactly(s, body, out got))
            {
                error = "the stream ended inside a frame (" + got + " of " + n + " bytes)";
                return null;
            }
            return body;
        }

        public static string Hex(byte[] b)
        {
            return Hex(b, 0, b.Length);
        }

        public static string Hex(byte[] b, int from, int count)
        {
            StringBuilder sb = new StringBuilder(count * 3);
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                    sb.Append(' ');
                sb.Append(b[from + i].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>Writes "HH:mm:ss.fff [who] text" lines, one at a time.</summary>
    public sealed class LineLog
    {
        readonly TextWriter writer;
        readonly object gate = new object();

        public LineLog(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Line(string who, string text)
        {
            Plain(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + who + "] " + text);
        }

        public void Plain(string text)
        {
            lock (gate)
            {
                try
                {
                    writer.WriteLine(text);
                    writer.Flush();
                }
                catch (IOException)
                {
                    // Nobody reads the output any more; the servers go on.
                }
            }
        }
    }
}
