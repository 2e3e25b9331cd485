/*
 * Keeps one TCP connection to a server and reads length-prefixed messages from it. Connect builds
 * the client and starts an asynchronous connect. ConnectCallback records the outcome on a socket
 * thread, and Update reports it on the main thread and starts the Recv coroutine. Each frame Recv
 * calls AsyncRead, which starts a 4-byte header read when data is waiting, and TCPReadCallBack
 * then chains reads through the header and the body. A finished body is either passed straight to
 * onRecvData before the connection closes, or queued in recvDatas under a lock for Update to
 * deliver, and SendMessage writes BitStream-backed packages to the stream opened at connect time.
 */
#define DEBUG
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using RakNet;

public class TcpAgentClient : MonoBehaviour
{

    private static TcpAgentClient instance;
    [SerializeField]
    StateRecv state;
    /// <summary>
    /// Set by ConnectCallback from the async state and read by Update to fire the connect callback.
    /// </summary>
    StateConnect sc;
    /// <summary>
    /// Completed messages of a kept connection; delivered entries are set to null rather than
    /// removed, so index marks where delivery resumes.
    /// </summary>
    protected List<byte[]> recvDatas = new List<byte[]>();
    public static OnRecvData onRecvData;
    protected int index = 0;
    /// <summary>
    /// Opened only when a connect succeeds; SendMessage writes to it.
    /// </summary>
    private NetworkStream streamToServer;
    private bool connectEvent;
    /// <summary>
    /// The first read with no live instance creates a GameObject named TcpAgentClient carrying this
    /// component.
    /// </summary>
    public static TcpAgentClient Instance {
        get {
            if(instance == null)
            {
                GameObject go = new GameObject("TcpAgentClient");
                instance = go.AddComponent<TcpAgentClient>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Clears the static receive handler and the pending connect callback, so neither fires after
    /// teardown, then closes the client and destroys the GameObject.
    /// </summary>
    public static void Destroy()
    {
        if(instance != null)
        {
            onRecvData = null;
            if (instance.state != null && instance.state.client!=null)
            {
                instance.state.client.Close();
                instance.state.client = null;
            }
            if (instance.sc != null)
            {
                instance.sc.callback = null;
            }


            GameObject.Destroy(instance.gameObject);
            instance = null;
        }
        Debug.Log("tcpagentclient destroy");
    }

    /// <summary>
    /// Sends only the package's used bytes and returns its BitStream to the pool after a successful
    /// write; any exception is logged, not thrown.
    /// </summary>
    public void SendMessage(IPPackage msg)
    {
        {
            try
            {
                streamToServer.Write(msg.GetData(), 0, msg.GetDataLength());
                streamToServer.Flush();
                BitStreamPool.Recall(msg.GetBitStream());
            }
            catch (Exception e)
            {
                Util.LogError(e.ToString());
            }
        }
    }

    /// <summary>
    /// Started by Update once a connect succeeds, and polls every frame from then on.
    /// </summary>
    IEnumerator Recv()
    {
        while (true)
        {
            AsyncRead();
            yield return null;
        }

    }



    /// <summary>
    /// Starts at most one read chain at a time; the header goes into a fresh 4-byte buffer and
    /// TCPReadCallBack continues from there.
    /// </summary>
    void AsyncRead()
    {
        try
        {

            if (state != null && state.client != null && state.client.Connected)
            {
                NetworkStream stream = state.client.GetStream();
                if (stream != null && stream.CanRead && stream.DataAvailable)
                {
                    // isReadingHead keeps a second header read from starting while one is in
                    // flight. It is cleared once the whole message has been read.
                    if (!state.isReadingHead)
                    {
                        Debug.Log("read.........");
                        state.isReadingHead = true;

                        state.buffer = new byte[4];
                        IAsyncResult result = stream.BeginRead(state.buffer, 0, 4, new AsyncCallback(TCPReadCallBack), state);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("tcp async read error: " + e.ToString());
        }
    }

    /// <summary>
    /// Advances the read state by one completed read. totalBytesRead counts header and body
    /// together, so 4 means the header is complete and contentLenth + 4 means the body is.
    /// </summary>
    private void TCPReadCallBack(IAsyncResult ar)
    {
        StateRecv state = (StateRecv)ar.AsyncState;


        // The client may have been closed or dropped between reads; the chain stops here.
        if (state.client == null || !state.client.Connected)
        {
            if (state.client != null)
            {
                state.client.Close();
            }
            Debug.LogError(" 接收数据异常 ");
            return;
        }
        int numRead;
        NetworkStream stream = state.client.GetStream();
        numRead = stream.EndRead(ar);
        state.totalBytesRead += numRead;

        if (state.totalBytesRead == 4)
        {
            byte[] dst = new byte[4];
            Array.Copy(state.buffer, 0, dst, 0, 4);
            // The header is a big-endian 32-bit length: bytes 00 00 01 00 read as 65536 on a
            // little-endian host, and NetworkToHostOrder turns that into 256.
            int len = BitConverter.ToInt32(dst, 0);
            int dataLen = System.Net.IPAddress.NetworkToHostOrder(len);
            // A negative length cannot be read, so the connection is closed.
            if (dataLen < 0)
            {
                Debug.LogError("reading error");
                stream.Close();
                state.client.Close();
                state.client = null;
                return;
            }
            state.contentLenth = (int)dataLen;

            // The body buffer starts at no more than ReceiveBufferSize; with an 8192-byte receive
            // buffer, a 100000-byte body starts at 8192 and grows below.
            state.buffer = new byte[Math.Min(state.contentLenth, state.client.ReceiveBufferSize)];
            // A zero-length body starts no read here; the next header is read instead.
            if (dataLen > 0)
            {
                stream.BeginRead(state.buffer, 0, state.buffer.Length, new AsyncCallback(TCPReadCallBack), state);
            }
            else
            {
                state.totalBytesRead = 0;
                state.isReadingHead = false;
            }
        }
        else if (numRead > 0 && state.totalBytesRead < 4)
        {
            stream.BeginRead(state.buffer, state.totalBytesRead, 4 - state.totalBytesRead, new AsyncCallback(TCPReadCallBack), state);
        }
        else if (numRead > 0 && state.totalBytesRead > 4 && state.totalBytesRead < state.contentLenth + 4)
        {
            // Body bytes so far. A full buffer grows by up to ReceiveBufferSize, capped at the
            // body length: with 8192 of 20000 read it becomes 16384, then 20000.
            int received = state.totalBytesRead - 4;
            if (state.buffer.Length == received)
            {
                Array.Resize(ref state.buffer, received + Math.Min(state.contentLenth - received, state.client.ReceiveBufferSize));
            }
            stream.BeginRead(state.buffer, received, state.buffer.Length - received, new AsyncCallback(TCPReadCallBack), state);
        }
        else if (state.totalBytesRead == state.contentLenth + 4)
        {
            //real recv data
            byte[] recvData = new byte[state.contentLenth];
            // Copies exactly contentLenth bytes, since the buffer may have been sized in steps.
            Array.Copy(state.buffer, 0, recvData, 0, state.contentLenth);
            // A one-shot connection delivers on this callback's thread and closes; a kept
            // connection queues the data for Update on the main thread.
            if (!state.keepConnectionWhenRecv)
            {
                if (onRecvData != null)
                {
                    onRecvData(recvData);
                }
                state.client.Close();
                state.client = null;
            }
            else
            {
                lock (recvDatas)
                {
                    recvDatas.Add(recvData);
                }
            }
            // Resetting both fields lets AsyncRead start the next header.
            state.totalBytesRead = 0;
            state.isReadingHead = false;
            Debug.Log("read over " + state.totalBytesRead);

        }
        else if (!state.keepConnectionWhenRecv)
        {
            // Reached by any other outcome, such as a zero-byte read before the message is
            // complete.
            Debug.LogError("reading error");
            stream.Close();
            stream = null;
            state.client.Close();
            state.client = null;
            GC.Collect();
        }
    }

    void Update()
    {


        // Uses the same lock the callback takes to add messages.
        lock (recvDatas)
        {
            for (int i = index; i < recvDatas.Count; i++)
            {
                if (onRecvData != null)
                {
                    onRecvData(recvDatas[i]);
                    recvDatas[i] = null;
                }
                // index moves past each visited entry whether or not a handler was set.
                index = i + 1;
            }
        }
        // connectEvent is set on the socket thread, for a connect that succeeded or failed. The
        // callback runs here, on the main thread, and reading starts only on a connected client.
        if (connectEvent)
        {
            if (sc.callback != null)
            {
                if (sc.client.Connected)
                    StartCoroutine(Recv());
                sc.callback(sc);
            }
            connectEvent = false;
        }
    }

    /// <summary>
    /// totalBytesRead includes the 4 header bytes, and contentLenth is the body length alone.
    /// </summary>
    [System.Serializable]
    public class StateRecv
    {
        public TcpClient client;
        public int totalBytesRead;
        public int contentLenth;
        public byte[] buffer;
        public bool keepConnectionWhenRecv;
        public bool isReadingHead;
    }

    /// <summary>
    /// Wraps a BitStream taken from BitStreamPool; after a successful SendMessage that BitStream is
    /// back in the pool.
    /// </summary>
    [System.Serializable]
    public class IPPackage
    {
        RakNet.BitStream bs;
        public IPPackage()
        {
            this.bs = BitStreamPool.GetBitStream();
        }
        public BitStream GetBitStream()
        {
            return bs;
        }

        public byte[] GetData()
        {
            return bs.GetData();
        }

        public int GetDataLength()
        {
            return (int)bs.GetNumberOfBytesUsed();
        }
    }

    [Serializable]
    public class StateConnect
    {
        public TcpClient client;
        public OnConnected callback;
        public object[] vars;
    }

    /// <summary>
    /// Closes any earlier client and resolves the address through Common.GetIPHost to choose an
    /// IPv6 or IPv4 socket. It makes fresh receive state and starts an asynchronous connect whose
    /// result reaches connected through Update. keepConnection chooses between queued delivery on
    /// an open connection and one delivery before closing.
    /// </summary>
    public void Connect(string address, int port, OnConnected connected, bool keepConnection = false, params object[] vars)
    {
        if (state != null && state.client != null)
        {
            state.client.Close();
            state.client = null;
        }

        TcpClient client = null;
        bool bIsIpV6 = false;
        address = Common.GetIPHost(address, "" + port, out bIsIpV6);
        Debug.Log("Connect::address===" + address + "  bIsIPV6==" + bIsIpV6);
        if (bIsIpV6)
        {
            client = new TcpClient(System.Net.Sockets.AddressFamily.InterNetworkV6);
        }
        else
        {
            client = new TcpClient();
        }
        client.ReceiveTimeout = 20;
        state = new StateRecv();
        state.client = client;

        state.keepConnectionWhenRecv = keepConnection;
        // This local travels as the async state; ConnectCallback stores it in the sc field.
        StateConnect sc = new StateConnect();
        sc.callback = connected;
        sc.vars = vars;
        sc.client = client;
        client.BeginConnect(
             address,
             port,
            new AsyncCallback(ConnectCallback),
             sc
        );
    }

    /// <summary>
    /// A failed connect closes the client and still hands it to the callback, which sees it not
    /// connected.
    /// </summary>
    void ConnectCallback(IAsyncResult ar)
    {
        // Runs on a socket thread, so it only sets fields and flags; Update acts on them.
        sc = (StateConnect)ar.AsyncState;

        try
        {
            sc.client.EndConnect(ar);
            if (sc.client.Connected == true)
            {
                // Only the success path opens the stream used by SendMessage.
                streamToServer = sc.client.GetStream();
                Debug.Log("TcpAgentClient---ConnectCallback---成功");
                connectEvent = true;
                Util.LogError(string.Format("与{0}链接成功", sc.client.Client.RemoteEndPoint));
            }
            else
            {
                Debug.LogError("TcpAgentClient---ConnectCallback---失败");
                Util.LogError(string.Format("与{0}链接失败", sc.client.Client.RemoteEndPoint));
                sc.client.EndConnect(ar);
            }
        }
        catch (SocketException)
        {
            sc.client.Close();
            connectEvent = true;
        }
    }

    /// <summary>
    /// The StateConnect's client shows whether the connect succeeded, and vars carries Connect's
    /// extra arguments.
    /// </summary>
    public delegate void OnConnected(StateConnect vars);
    /// <summary>
    /// Receives one whole message body without its header.
    /// </summary>
    public delegate void OnRecvData(byte[] data);

}
