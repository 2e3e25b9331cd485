/*
 * Runs an ActionRepeat around a sequence holding an ActionDelay with a log callback on the shared
 * Timer. The test drives Timer.Update from this component's Update, and PauseTest pauses all timer
 * actions for ten seconds after six.
 */
using DortaLix;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class TimerTest : MonoBehaviour
{
    private Action a;

    private Action singleCountAction;
    private static Action.Func bjf;
    
    void Start()
    {
        a = new ActionRepeat(new ActionSequence(new ActionDelay(0.5f, delegate()
        {
            Util.Log("Action func5 run");
        })));
        Timer.Instance.Run(a);
    }

    public void OnSingleCounting()
    {
        Util.Log("组合测试");
    }

    public void OnSingleCountingDown()
    {
        Util.Log("done!");
    }
    private void PauseTest()
    {
        StartCoroutine(Pause());
    }
    IEnumerator Pause()
    {
        yield return new WaitForSeconds(6);

        Util.Log("暂停开始 10 秒");
        Timer.Instance.Pause();

        yield return new WaitForSeconds(10);

        Util.Log("暂停结束");
        Timer.Instance.Resume();

    }
    void Update()
    {
        // Advances every action passed to Run once per frame; without this call none of them
        // update.
        Timer.Instance.Update();
    }
}
