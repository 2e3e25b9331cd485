/// <summary>
/// One patrol area of an online AI tank: a circle around (tarX, tarZ), all three in the server's
/// fixed-point units (Common.PVP_ConvertFloat turns them into world units).
/// </summary>
public class AIPathArea
{
    public uint tarX;
    public uint tarZ;
    public uint radius;
}
