/// <summary>
/// A battlefield of the lobby's room list, as SysEnv keeps them (SysEnv.lobbyRooms,
/// selectLobbyRoom). No member of it is read by the client.
/// </summary>
public class LobbyRoom
{
}
