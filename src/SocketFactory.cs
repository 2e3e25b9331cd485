/// <summary>
/// The two game sockets: mainSocket to the gate (logic) server and battleSocket to the battle
/// server. Creating one closes the socket it replaces; Delete closes it and leaves null.
/// </summary>
public static class SocketFactory
{
    public const string MAIN_SOCKET_NAME = "MainSocket";
    public const string BATTLE_SOCKET_NAME = "BattleSocket";

    public static SocketManager mainSocket;
    public static SocketManager battleSocket;

    public static void CreateMainSocket(string host, int port)
    {
        DeleteMainSocket();
        mainSocket = new SocketManager(MAIN_SOCKET_NAME, host, port);
    }

    public static void CreateBattleSocket(string host, int port)
    {
        DeleteBattleSocket();
        battleSocket = new SocketManager(BATTLE_SOCKET_NAME, host, port);
    }

    public static void DeleteMainSocket()
    {
        if (mainSocket != null)
        {
            mainSocket.Close();
            mainSocket = null;
        }
    }

    public static void DeleteBattleSocket()
    {
        if (battleSocket != null)
        {
            battleSocket.Close();
            battleSocket = null;
        }
    }
}
