/// <summary>
/// Marker for the small data records handed to an IDataHandle (UInteger, DropItem, PlayerHeadInfo,
/// PlayerHurtInfo).
/// </summary>
public interface IData
{
}
