using UnityEngine;
using Struct;

/// <summary>
/// The battle mode choice (scenario battleMode, "UI/BattleMode/UIBattleMode"): a match room (team
/// battle, matched against other teams) or a practice room (the host picks the map), made new, or
/// a room joined by its number. The server answers with the room (RoomInfoRsp), which
/// RoomHandle.RoomInit opens.
/// </summary>
public class UIBattleMode : MonoBehaviour
{
    public GameObject match;
    public GameObject practice;
    /// <summary>
    /// The number of a room to join; join sends it.
    /// </summary>
    public UIInput roomNumber;
    public GameObject join;

    void Awake()
    {
        UIEventListener.Get(match).onClick = OnClickMode;
        UIEventListener.Get(practice).onClick = OnClickMode;
        UIEventListener.Get(join).onClick = OnClickJoin;
    }

    void OnClickMode(GameObject go)
    {
        if (go == match)
        {
            SysEnv.SetBattleMode(BattleMode.teamBattle);
            RoomHandle.NewRoom((int)RoomType.RoomType_Match);
        }
        else
        {
            SysEnv.SetBattleMode(BattleMode.trainning);
            RoomHandle.NewRoom((int)RoomType.RoomType_Training);
        }
        // Loader_pvproom hides it once the room shows.
        Common.ShowLoading(10);
    }

    /// <summary>
    /// Does nothing until a room number is typed.
    /// </summary>
    void OnClickJoin(GameObject go)
    {
        int id;
        if (!int.TryParse(roomNumber.value, out id))
        {
            return;
        }
        LogicRoomInfo info = new LogicRoomInfo();
        info.roomid = id;
        RoomHandle.SendJoin(info);
        Common.ShowLoading(10);
    }
}
