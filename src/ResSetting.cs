/// <summary>
/// Settings of the build that reports name: the channel is the one the login server is asked for.
/// </summary>
public static class ResSetting
{
    public static string currentChannelName
    {
        get { return Common.IPSERVER_CHANNE_ID.ToString(); }
    }
}
