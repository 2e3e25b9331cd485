/*
 * Queues the player bar and the task detail window for async load, then runs Done and the base
 * finish step when loading completes.
 */
using UnityEngine;

public class Loader_taskDetail : ALoader {
  public override void LoadResources(Parameters p) {
    AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
    AddResToAsyncLoad("UI/Task/UITaskDetail", false);
    SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
  }

  public override void OnFinish(Parameters p) {
    Done();
    base.OnFinish(p);
  }

  public static void Done() {
        if (UIPlayerBasicProp.instance != null) {
        }
    }
}
