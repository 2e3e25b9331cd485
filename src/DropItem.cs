/// <summary>
/// Carries only the id of a dropped item, wrapped as IData.
/// </summary>
public class DropItem:IData
{
    public uint itemID;

    public DropItem(uint itemID)
    {
        this.itemID = itemID;
    }
}
