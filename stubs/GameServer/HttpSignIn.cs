// Stand-in for the game's servers (not rebuilt; a plain stand-in): the HTTP sign-in that SolvoNexAuth calls
// (http://localhost:8000/api/auth, /api/reg, /api/req_reset_password; https://game-service.example/api/auth1 and
// /api/login_with_device), a minimal HTTP/1.1 server over TcpListener, with TLS (SslStream) on the HTTPS port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public sealed class HttpSignIn
    {
        readonly Host host;
        readonly LineLog log;
        readonly TcpListener listener;
        readonly X509Certificate2 certificate;
        readonly string scheme;
        static int nextId;

        /// <summary>certificate null: plain HTTP; otherwise HTTPS with it.</summary>
        public HttpSignIn(Host host, LineLog log, IPAddress address, int port, X509Certificate2 certificate)
        {
            this.host = host;
            this.log = log;
            this.certificate = certificate;
            scheme = certificate == null ? "http" : "https";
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
            t.Name = scheme + " accept";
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
                string name = scheme + "#" + Interlocked.Increment(ref nextId);
                Thread t = new Thread(() => Serve(client, name));
                t.IsBackground = true;
                t.Name = name;
                t.Start();
            }
        }

        void Serve(TcpClient client, string name)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (certificate != null)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(certificate, false, false);
                        stream = ssl;
                    }
                    using (stream)
                    {
                        HttpReader reader = new HttpReader(stream);
                        while (ServeOne(reader, stream, name))
                        {
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is FormatException || e is System.Security.Authentication.AuthenticationException)
                {
                    log.Line(name, "connection dropped: " + e.GetBaseException().Message);
                }
                catch (Exception e)
                {
                    log.Line(name, "internal error, connection closed: " + e);
                }
            }
        }

        /// <summary>Reads and answers one request; false when the connection is to end.</summary>
        bool ServeOne(HttpReader reader, Stream stream, string name)
        {
            string requestLine = reader.ReadLine();
            if (requestLine == null)
                return false;
            if (requestLine.Length == 0)
                return true;
            string[] parts = requestLine.Split(' ');
            if (parts.Length != 3 || !parts[2].StartsWith("HTTP/", StringComparison.Ordinal))
            {
                log.Line(name, "not an HTTP request line: " + requestLine);
                Write(stream, 400, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("bad request line"), true);
                return false;
            }
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            while (true)
            {
                string line = reader.ReadLine();
                if (line == null)
                    return false;
                if (line.Length == 0)
                    break;
                int colon = line.IndexOf(':');
                if (colon > 0)
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string value;
            if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }
            byte[] body = new byte[0];
            if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
                body = reader.ReadChunked();
            else if (headers.TryGetValue("Content-Length", out value))
            {
                int length;
                if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out length) || length > Framing.MaxFrame)
                {
                    Write(stream, 400, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("bad Content-Length"), true);
                    return false;
                }
                body = reader.ReadBytes(length);
                if (body == null)
                    return false;
            }

            string method = parts[0].ToUpperInvariant();
            string target = parts[1];
            string path = target, query = string.Empty;
            int q = target.IndexOf('?');
            if (q >= 0)
            {
                path = target.Substring(0, q);
                query = target.Substring(q + 1);
            }
            if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                path = new Uri(path).AbsolutePath;
            string contentType;
            headers.TryGetValue("Content-Type", out contentType);
            SortedFields fields = new SortedFields();
            fields.AddUrlEncoded(query);
            string formNote = fields.AddBody(contentType, body);
            string hostHeader;
            headers.TryGetValue("Host", out hostHeader);
            string json = fields.ToJson();
            log.Line(name, string.Format("{0} {1} (Host {2}){3} {4}{5}", method, path, hostHeader ?? "-",
                body.Length > 0 ? " " + (contentType ?? "no content type") : "", json, formNote == null ? "" : "  (" + formNote + ")"));

            Request req = new Request();
            req.Server = ServerKind.Http;
            req.Method = method;
            req.Path = path;
            using (JsonDocument d = JsonDocument.Parse(json))
            {
                req.Fields = d.RootElement.Clone();
            }
            Reply reply = host.AnswerHttp(req, name);
            bool close = (headers.TryGetValue("Connection", out value) && value.Equals("close", StringComparison.OrdinalIgnoreCase)) || parts[2] == "HTTP/1.0";
            if (reply == null)
            {
                Write(stream, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("no rule in the stand-in servers' input answers " + method + " " + path), close);
                log.Line(name, "sent HTTP 404 (no rule)");
            }
            else
            {
                if (reply.DelayMs > 0)
                    Thread.Sleep(reply.DelayMs);
                Write(stream, reply.Status, reply.ContentType, reply.Body, close);
                log.Line(name, "sent " + reply.Label + " " + reply.Text);
            }
            return !close;
        }

        static void Write(Stream stream, int status, string contentType, byte[] body, bool close)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("HTTP/1.1 ").Append(status).Append(' ').Append(Reason(status)).Append("\r\n");
            sb.Append("Content-Type: ").Append(contentType).Append("\r\n");
            sb.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            sb.Append("Connection: ").Append(close ? "close" : "keep-alive").Append("\r\n\r\n");
            byte[] head = Encoding.ASCII.GetBytes(sb.ToString());
            byte[] all = new byte[head.Length + body.Length];
            Buffer.BlockCopy(head, 0, all, 0, head.Length);
            Buffer.BlockCopy(body, 0, all, head.Length, body.Length);
            stream.Write(all, 0, all.Length);
            stream.Flush();
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 201: return "Created";
                case 204: return "No Content";
                case 301: return "Moved Permanently";
                case 302: return "Found";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 409: return "Conflict";
                case 422: return "Unprocessable Entity";
                case 429: return "Too Many Requests";
                case 500: return "Internal Server Error";
                case 502: return "Bad Gateway";
                case 503: return "Service Unavailable";
                default: return "Status " + status;
            }
        }

        /// <summary>Form and query fields, in the order they came (a repeated name keeps its last value).</summary>
        sealed class SortedFields
        {
            readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

            void Add(string k, string v)
            {
                items.RemoveAll(x => x.Key == k);
                items.Add(new KeyValuePair<string, string>(k, v));
            }

            public void AddUrlEncoded(string text)
            {
                if (string.IsNullOrEmpty(text))
                    return;
                foreach (string pair in text.Split('&'))
                {
                    if (pair.Length == 0)
                        continue;
                    int eq = pair.IndexOf('=');
                    string k = eq < 0 ? pair : pair.Substring(0, eq);
                    string v = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                    Add(Unescape(k), Unescape(v));
                }
            }

            static string Unescape(string s)
            {
                return Uri.UnescapeDataString(s.Replace('+', ' '));
            }

            /// <summary>Reads a url-encoded, multipart or JSON body; returns a note when the body is of another kind.</summary>
            public string AddBody(string contentType, byte[] body)
            {
                if (body.Length == 0)
                    return null;
                string ct = (contentType ?? string.Empty).ToLowerInvariant();
                if (ct.StartsWith("application/x-www-form-urlencoded", StringComparison.Ordinal) || ct.Length == 0)
                {
                    AddUrlEncoded(Encoding.UTF8.GetString(body));
                    return null;
                }
                if (ct.StartsWith("multipart/form-data", StringComparison.Ordinal))
                    return AddMultipart(contentType, body);
                if (ct.StartsWith("application/json", StringComparison.Ordinal))
                {
                    try
                    {
                        using (JsonDocument d = JsonDocument.Parse(body))
                        {
                            if (d.RootElement.ValueKind != JsonValueKind.Object)
                                return "JSON body: " + d.RootElement.GetRawText();
                            foreach (JsonProperty p in d.RootElement.EnumerateObject())
                                Add(p.Name, p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
                        }
                        return null;
                    }
                    catch (JsonException)
                    {
                        return "body is not JSON: " + Encoding.UTF8.GetString(body);
                    }
                }
                return body.Length + " body byte(s) of " + contentType;
            }

            string AddMultipart(string contentType, byte[] body)
            {
                string boundary = null;
                foreach (string piece in contentType.Split(';'))
                {
                    string p = piece.Trim();
                    if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))
                        boundary = p.Substring(9).Trim('"');
                }
                if (boundary == null)
                    return "multipart body without a boundary";
                // Latin-1 keeps one char per byte, so part offsets stay byte offsets.
                string text = Encoding.Latin1.GetString(body);
                string delimiter = "--" + boundary;
                int at = text.IndexOf(delimiter, StringComparison.Ordinal);
                while (at >= 0)
                {
                    int start = at + delimiter.Length;
                    if (start + 2 <= text.Length && text.Substring(start, 2) == "--")
                        break;
                    int next = text.IndexOf("\r\n" + delimiter, start, StringComparison.Ordinal);
                    if (next < 0)
                        return "multipart body without its closing boundary";
                    string part = text.Substring(start, next - start).TrimStart('\r', '\n');
                    int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (split >= 0)
                    {
                        string partHeaders = part.Substring(0, split);
                        string content = part.Substring(split + 4);
                        string fieldName = null, fileName = null;
                        foreach (string line in partHeaders.Split(new[] { "\r\n" }, StringSplitOptions.None))
                        {
                            if (!line.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                                continue;
                            foreach (string attr in line.Split(';'))
                            {
                                string a = attr.Trim();
                                if (a.StartsWith("name=", StringComparison.OrdinalIgnoreCase))
                                    fieldName = a.Substring(5).Trim('"');
                                else if (a.StartsWith("filename=", StringComparison.OrdinalIgnoreCase))
                                    fileName = a.Substring(9).Trim('"');
                            }
                        }
                        if (fieldName != null)
                        {
                            byte[] raw = Encoding.Latin1.GetBytes(content);
                            Add(fieldName, fileName != null ? "<file " + fileName + ", " + raw.Length + " bytes>" : Encoding.UTF8.GetString(raw));
                        }
                    }
                    at = next + 2;
                }
                return null;
            }

            public string ToJson()
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    {
                        w.WriteStartObject();
                        foreach (KeyValuePair<string, string> kv in items)
                            w.WriteString(kv.Key, kv.Value);
                        w.WriteEndObject();
                    }
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        /// <summary>Buffered reads of CRLF lines and byte counts from a stream.</summary>
        sealed class HttpReader
        {
            readonly Stream stream;
            readonly byte[] buffer = new byte[8192];
            int start, end;

            public HttpReader(Stream stream)
            {
                this.stream = stream;
            }

            bool Fill()
            {
                if (start == end)
                {
                    start = 0;
                    end = 0;
                }
                int n = stream.Read(buffer, end, buffer.Length - end);
                if (n <= 0)
                    return false;
                end += n;
                return true;
            }

            /// <summary>One line without its CRLF; null at the end of the stream.</summary>
            public string ReadLine()
            {
                StringBuilder sb = new StringBuilder();
                while (true)
                {
                    if (start == end && !Fill())
                        return sb.Length == 0 ? null : sb.ToString();
                    byte b = buffer[start++];
                    if (b == '\n')
                    {
                        if (sb.Length > 0 && sb[sb.Length - 1] == '\r')
                            sb.Length--;
                        return sb.ToString();
                    }
                    sb.Append((char)b);
                    if (sb.Length > 65536)
                        throw new IOException("header line longer than 64 KiB");
                }
            }

            public byte[] ReadBytes(int count)
            {
                byte[] result = new byte[count];
                int got = 0;
                while (got < count)
                {
                    if (start == end && !Fill())
                        return null;
                    int take = Math.Min(count - got, end - start);
                    Buffer.BlockCopy(buffer, start, result, got, take);
                    start += take;
                    got += take;
                }
                return result;
            }

            public byte[] ReadChunked()
            {
                MemoryStream ms = new MemoryStream();
                while (true)
                {
                    string line = ReadLine();
                    if (line == null)
                        throw new IOException("the stream ended inside a chunked body");
                    int semi = line.IndexOf(';');
                    int size = int.Parse(semi < 0 ? line.Trim() : line.Substring(0, semi).Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    if (size == 0)
                    {
                        while (!string.IsNullOrEmpty(ReadLine()))
                        {
                        }
                        return ms.ToArray();
                    }
                    byte[] chunk = ReadBytes(size);
                    if (chunk == null)
                        throw new IOException("the stream ended inside a chunk");
                    ms.Write(chunk, 0, chunk.Length);
                    ReadLine();
                }
            }
        }
    }
}
