/// <summary>
/// The detail of a tank of the warehouse, as SysEnv keeps them (SysEnv.warehouseTankInfo). No
/// member of it is read by the client.
/// </summary>
public class WarehouseTankDetailInfo
{
}
