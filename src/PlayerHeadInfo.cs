/// <summary>
/// Wraps a single uint head value as IData. The code does not break it down further.
/// </summary>
public class PlayerHeadInfo : IData 
{
    public uint headinfos;
    public PlayerHeadInfo(uint headinfos)
    {
        this.headinfos = headinfos;
    }
}
