using UnityEngine;

/// <summary>
/// One marked area of a battle map: a capture flag or a team's home base, a circle of radius
/// around pos. comp is the side that owns it (0 or 1, as BattleRoomPlayerInfo.group).
/// </summary>
[System.Serializable]
public class LevelAreaData
{
    public enum Type
    {
        FlagPoint,
        Home1,
        Home2,
    }

    public Type type;
    public int comp;
    public Vector3 pos;
    public float radius;
}
