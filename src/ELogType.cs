/// <summary>
/// Kinds of remote log lines (NetLog).
/// </summary>
public enum ELogType
{
    Log = 0,
}
