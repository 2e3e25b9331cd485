using System.Collections.Generic;

/// <summary>
/// Where the sockets report: onConnected is called on the main thread, inside the frame loop, with
/// SocketFactory.MAIN_SOCKET_NAME or BATTLE_SOCKET_NAME once that socket has connected. It is a
/// single handler, replaced by whoever assigns it (UIStart, then BattleServerInfoHandle).
/// const_handles holds the message handlers registered for the session.
/// </summary>
public class Dispatcher
{
    public delegate void OnConnected(string socketName);

    private static Dispatcher instance;

    public static Dispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Dispatcher();
            }
            return instance;
        }
    }

    public OnConnected onConnected;

    public static List<NetInterface> const_handles = new List<NetInterface>();
}
