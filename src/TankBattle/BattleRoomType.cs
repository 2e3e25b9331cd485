namespace TankBattle
{
    /// <summary>
    /// The battle a PVP room prepares, as UIPVPRoom.roomType holds it. The values are those of
    /// RoomType, which the room views hand to UIPVPRoom.Switch: a match room gathers a team of up
    /// to five for matchmaking, a practice room seats two against two in fixed slots.
    /// </summary>
    public enum BattleRoomType
    {
        PVP_TYPE_5V5 = 1,
        PVP_TYPE_2V2 = 2,
    }
}
