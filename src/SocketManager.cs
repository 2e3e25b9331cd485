using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// One TCP connection to a game server (gate or battle), made by SocketFactory.
///
/// A background thread connects and then reads the stream; everything the game sees happens on
/// the main thread, inside the frame loop (a hidden DontDestroyOnLoad object calls Poll on every
/// live socket each frame): the connection is reported through Dispatcher.Instance.onConnected,
/// and every complete message received is decoded (Message.Proto.Decode) and handed to its
/// delegate (Message.Proto.Dispatch).
///
/// Framing. Client to server: [int32 N][uint32 funcId][byte power_cost 0/1][message bytes];
/// server to client: [int32 N][message bytes]. Integers are big-endian, N counts the bytes after
/// the first 4, message bytes are what the message's Serialize writes (header, then body).
///
/// A lost connection (connect failure, server close, read or write error) is logged and makes
/// isConnect() false; the game makes a new socket through SocketFactory to connect again.
/// </summary>
public class SocketManager
{
    public delegate void OnPingCallBack1(int ping);

    /// <summary>
    /// Round trip in milliseconds of the battle's timestamp exchange (BattleFieldInfoReq out,
    /// BattleFieldInfoRsp back), reported when the reply arrives.
    /// </summary>
    public event OnPingCallBack1 onPingCallBack1;

    /// <summary>
    /// Send times (seconds of RakNet.GetTime, the clock of Common.GetRaknetTime) by MessageID:
    /// ID_PLAYER_TIMESTAMP (165) is set when a BattleFieldInfoReq is written.
    /// </summary>
    public Dictionary<int, float> tester = new Dictionary<int, float>();

    // A length beyond this is taken for a broken stream rather than a message.
    private const int MAX_MESSAGE_BYTES = 16 * 1024 * 1024;

    private static readonly List<SocketManager> live = new List<SocketManager>();
    private static GameObject pumpObject;

    private readonly string socketName;
    private readonly string host;
    private readonly int port;
    private readonly TcpClient client = new TcpClient();
    private readonly object receivedLock = new object();
    private readonly Queue<byte[]> received = new Queue<byte[]>();
    private readonly Queue<Outgoing> outgoing = new Queue<Outgoing>();

    // Written by the I/O thread.
    private volatile NetworkStream stream;
    private volatile bool ioConnected;
    private volatile string lostReason;

    // Set by Close on the main thread, read by the I/O thread too.
    private volatile bool closed;

    // Main thread only.
    private bool connectReported;
    private bool lostReported;

    private struct Outgoing
    {
        public byte[] frame;
        public bool timestamp;
    }

    public SocketManager(string socketName, string host, int port)
    {
        this.socketName = socketName;
        this.host = host;
        this.port = port;
        live.Add(this);
        EnsurePump();
        Util.Log("[SocketManager] " + socketName + " connecting to " + host + ":" + port);
        Thread thread = new Thread(Run);
        thread.IsBackground = true;
        thread.Name = "SocketManager " + socketName;
        thread.Start();
    }

    /// <summary>
    /// True from the frame that reported the connection until it is lost or closed.
    /// </summary>
    public bool isConnect()
    {
        return connectReported && lostReason == null && !closed;
    }

    /// <summary>
    /// Frames msg and writes it. Before the connection is reported a reliable message waits and
    /// goes out, in order, on connect; an unreliable one is dropped, as is everything once the
    /// socket is lost or closed.
    /// </summary>
    public void Send(Message.BaseMessage msg, bool reliable, bool power_cost, uint funcId)
    {
        Outgoing o = new Outgoing();
        o.frame = Frame(msg, power_cost, funcId);
        o.timestamp = msg is Message.BattleFieldInfoReq;
        if (isConnect())
        {
            Write(o);
        }
        else if (closed || lostReason != null)
        {
            if (reliable)
            {
                Util.LogError("[SocketManager] " + socketName + " is not connected, " + msg.GetType().Name + " dropped");
            }
        }
        else if (reliable)
        {
            outgoing.Enqueue(o);
        }
    }

    /// <summary>
    /// Stops the I/O thread and releases the connection; nothing is reported afterwards.
    /// </summary>
    public void Close()
    {
        if (closed)
        {
            return;
        }
        closed = true;
        live.Remove(this);
        outgoing.Clear();
        client.Close();
        Util.Log("[SocketManager] " + socketName + " closed");
    }

    private static byte[] Frame(Message.BaseMessage msg, bool power_cost, uint funcId)
    {
        RakNet.BitStream bs = new RakNet.BitStream();
        msg.Serialize(bs);
        byte[] body = bs.GetData();
        bs.Dispose();
        byte[] frame = new byte[9 + body.Length];
        BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), frame.Length - 4);
        BinaryPrimitives.WriteUInt32BigEndian(new Span<byte>(frame, 4, 4), funcId);
        frame[8] = power_cost ? (byte)1 : (byte)0;
        Buffer.BlockCopy(body, 0, frame, 9, body.Length);
        return frame;
    }

    private void Write(Outgoing o)
    {
        if (o.timestamp)
        {
            tester[(int)MessageID.ID_PLAYER_TIMESTAMP] = RakNet.RakNet.GetTime() / 1000f;
        }
        try
        {
            stream.Write(o.frame, 0, o.frame.Length);
        }
        catch (Exception e)
        {
            Lose("send failed: " + e.Message);
        }
    }

    private void Lose(string reason)
    {
        if (!closed && lostReason == null)
        {
            lostReason = reason;
        }
    }

    // I/O thread: connect, then read frames into the received queue until the stream ends.
    private void Run()
    {
        try
        {
            client.Connect(host, port);
            client.NoDelay = true;
            stream = client.GetStream();
            ioConnected = true;
            byte[] head = new byte[4];
            while (true)
            {
                if (!ReadFully(head))
                {
                    Lose("closed by the server");
                    return;
                }
                int length = BinaryPrimitives.ReadInt32BigEndian(head);
                if (length < 0 || length > MAX_MESSAGE_BYTES)
                {
                    Lose("bad message length " + length);
                    return;
                }
                byte[] data = new byte[length];
                if (!ReadFully(data))
                {
                    Lose("closed by the server inside a message");
                    return;
                }
                lock (receivedLock)
                {
                    received.Enqueue(data);
                }
            }
        }
        catch (Exception e)
        {
            Lose((ioConnected ? "receive failed: " : "connect to " + host + ":" + port + " failed: ") + e.Message);
        }
    }

    private bool ReadFully(byte[] buffer)
    {
        int done = 0;
        while (done < buffer.Length)
        {
            int n = stream.Read(buffer, done, buffer.Length - done);
            if (n <= 0)
            {
                return false;
            }
            done += n;
        }
        return true;
    }

    // Main thread, once a frame: report the connection (after sending what waited for it), then
    // decode and dispatch every message received, then report a loss.
    private void Poll()
    {
        if (!connectReported && ioConnected)
        {
            connectReported = true;
            Util.Log("[SocketManager] " + socketName + " connected to " + host + ":" + port);
            while (outgoing.Count > 0 && isConnect())
            {
                Write(outgoing.Dequeue());
            }
            if (Dispatcher.Instance.onConnected != null)
            {
                Dispatcher.Instance.onConnected(socketName);
            }
        }
        while (!closed)
        {
            byte[] data;
            lock (receivedLock)
            {
                if (received.Count == 0)
                {
                    break;
                }
                data = received.Dequeue();
            }
            Message.BaseMessage msg = Message.Proto.Decode(data);
            if (msg == null)
            {
                continue;
            }
            if (msg is Message.BattleFieldInfoRsp)
            {
                ReportPing();
            }
            try
            {
                Message.Proto.Dispatch(msg);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        if (lostReason != null && !lostReported && !closed)
        {
            lostReported = true;
            outgoing.Clear();
            client.Close();
            Util.LogError("[SocketManager] " + socketName + " " + host + ":" + port + " lost: " + lostReason);
        }
    }

    private void ReportPing()
    {
        float sent;
        if (onPingCallBack1 != null && tester.TryGetValue((int)MessageID.ID_PLAYER_TIMESTAMP, out sent))
        {
            onPingCallBack1((int)((RakNet.RakNet.GetTime() / 1000f - sent) * 1000f));
        }
    }

    private static void EnsurePump()
    {
        if (pumpObject == null)
        {
            pumpObject = new GameObject("SocketManager");
            pumpObject.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(pumpObject);
            pumpObject.AddComponent<Pump>();
        }
    }

    /// <summary>
    /// The per-frame hook: polls every live socket on the main thread.
    /// </summary>
    private class Pump : MonoBehaviour
    {
        void Update()
        {
            foreach (SocketManager socket in live.ToArray())
            {
                socket.Poll();
            }
        }
    }
}
