/*
 * Tests the gate connection against a loopback TcpListener that plays the gate: each test resets
 * the engine, connects the game's main socket to it, then reads and writes frames on the accepted
 * stream. A frame is a four-byte big-endian length followed by that many body bytes, and replies
 * are built by serializing a message into a BitStream. Proto's delegates are static, so each test
 * sets its own before the reply is sent and clears it in finally, along with the socket and
 * listener.
 */
using System.Net;
using System.Net.Sockets;
using Message;
using RakNet;
using UnityEngine;
using Xunit;

/// <summary>
/// The gate connection: a request goes out through Common.SendNewProto and SocketManager, and a
/// reply comes back through SocketManager to its Proto delegate.
/// </summary>
public class NetworkTests
{
    static byte[] ReadFrame(NetworkStream s)
    {
        // The length is read big-endian; for example, bytes 00 00 00 0A give 10, so ten body bytes
        // are read next.
        byte[] head = ReadBytes(s, 4);
        int n = IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(head, 0));
        return ReadBytes(s, n);
    }

    static byte[] ReadBytes(NetworkStream s, int n)
    {
        byte[] b = new byte[n];
        // Read can return fewer bytes than asked, so this keeps reading until all n have arrived.
        for (int got = 0; got < n; )
            got += s.Read(b, got, n - got);
        return b;
    }

    static void SendFrame(NetworkStream s, byte[] body)
    {
        // This mirrors ReadFrame: the body's length goes out in network order, then the body
        // itself.
        s.Write(System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)), 0, 4);
        s.Write(body, 0, body.Length);
    }

    static byte[] Bytes(BaseMessage msg)
    {
        BitStream bs = new BitStream();
        msg.Serialize(bs);
        return bs.GetData();
    }

    static NetworkStream ConnectGate(TcpListener listener)
    {
        // Clearing this means no connect handler set by earlier code runs when this socket
        // connects.
        Dispatcher.Instance.onConnected = null;
        SocketFactory.CreateMainSocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        var accept = listener.AcceptTcpClientAsync();
        // The game loop is pumped until both ends are up, because the accept can finish before the
        // client counts itself connected.
        Game.RunUntil(() => accept.IsCompleted && SocketFactory.mainSocket.isConnect());
        return accept.Result.GetStream();
    }

    [Fact]
    public void A_request_reaches_the_server_and_its_reply_reaches_the_delegate()
    {
        EngineHost.Reset();
        // Port 0 lets the system pick a free port, which ConnectGate reads back from the listener.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            NetworkStream server = ConnectGate(listener);
            Common.SendNewProto(new ChangeBattleTankReq { id = 51080 });

            byte[] frame = ReadFrame(server);
            // The frame's first four bytes, read big-endian, must be 254, and the message is
            // decoded from byte 5 onward.
            Assert.Equal(254u, (uint)IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(frame, 0)));
            ChangeBattleTankReq req = Assert.IsType<ChangeBattleTankReq>(Proto.Decode(frame[5..]));
            Assert.Equal(51080, req.id);

            ChangeBattleTankRsp got = null;
            // The delegate is set before the reply is sent, so dispatch during RunUntil reaches
            // it.
            Proto.delegate_ChangeBattleTankRsp = p => got = p;
            SendFrame(server, Bytes(new ChangeBattleTankRsp { id = req.id }));
            Game.RunUntil(() => got != null);
            Assert.Equal(51080, got.id);
        }
        finally
        {
            Proto.delegate_ChangeBattleTankRsp = null;
            SocketFactory.DeleteMainSocket();
            listener.Stop();
        }
    }

    [Fact]
    public void A_truncated_body_or_an_unknown_header_is_dropped_and_the_next_reply_still_arrives()
    {
        EngineHost.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            NetworkStream server = ConnectGate(listener);
            int calls = 0;
            ResourceChangeRsp got = null;
            Proto.delegate_ResourceChangeRsp = p => { calls++; got = p; };

            byte[] whole = Bytes(new ResourceChangeRsp { type = 1, curValue = 900, reason = 0 });
            // This frame is one byte short of a whole body, the next has a header the dispatcher
            // does not know, and only the third is a valid reply.
            SendFrame(server, whole[..(whole.Length - 1)]);
            BitStream unknown = new BitStream();
            unknown.WriteCompressed((byte)3);
            unknown.WriteCompressed((short)999);
            SendFrame(server, unknown.GetData());
            SendFrame(server, Bytes(new ResourceChangeRsp { type = 2, curValue = 70, reason = 0 }));

            Game.RunUntil(() => got != null);
            // The extra run gives any late dispatch time to happen, so calls staying at 1 shows
            // neither bad frame reached the delegate.
            Game.RunFor(0.2);
            Assert.Equal(1, calls);
            Assert.Equal(2, got.type);
            Assert.Equal(70, got.curValue);
            Assert.True(SocketFactory.mainSocket.isConnect());
        }
        finally
        {
            Proto.delegate_ResourceChangeRsp = null;
            SocketFactory.DeleteMainSocket();
            listener.Stop();
        }
    }
}
