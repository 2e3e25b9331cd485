/*
 * Holds only a static inited flag for a data-fetching manager.
 */
using Message;
using DortaLix;

/*数据获取管理类*/

public class DataManager
{
    public static bool inited = false;
    public DataManager()
    {

    }
}
