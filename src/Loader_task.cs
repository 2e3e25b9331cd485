/*
 * Queues the player bar and the task summary window for async load. When loading completes, it
 * refreshes the player bar and then runs the base finish step.
 */
using UnityEngine;

public class Loader_task : ALoader
{
    /// <summary>
    /// 加载界面所需的资源
    /// </summary>
    public override void LoadResources(Parameters p)
    {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Task/UITaskSummary", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p)
    {
        Done();
        base.OnFinish(p);
    }

    public static void Done()
    {
        UIPlayerBasicProp.Refresh();
    }
}
