/// <summary>
/// One damage event between two users. hurtValue is a ushort, so a single hit is limited to 0 to
/// 65535.
/// </summary>
public class PlayerHurtInfo : IData
{
    public uint attackUserID;
    public uint defendUserID;
    public ushort hurtValue;
    public ulong timestamp;
    public PlayerHurtInfo(uint attackUserID, uint defendUserID, ushort hurtValue, ulong timestamp)
    {
        this.attackUserID = attackUserID;
        this.defendUserID = defendUserID;
        this.hurtValue = hurtValue;
        this.timestamp = timestamp;
    }
}
