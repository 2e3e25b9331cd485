/*
 * Lists the tasks of one tank. SetTank keeps tasks whose state is not 2, sizes the grid to match
 * using its first child as the template, and fills each row. A row's object name holds its task
 * ID, so the click handlers can parse it back and open the task detail or reward screen. Awake
 * registers for task updates and OnDestroy unregisters; each update rebuilds the list for the last
 * tank passed to SetTank.
 */
using UnityEngine;
using DataWrapper;
using System.Collections.Generic;

public class UIMainTankTasks : MonoBehaviour
{
    public UILabel title;
    public UILabel prefab;
    public UIGrid grid;
    public UIScrollView scroll;

    public static UIMainTankTasks instance;


    void OnEvent(GameEventType e, params object[] args)
    {
        switch (e)
        {
            case GameEventType.TASK_Update:
                // Rebuilds with the stored ID, which stays 0 until SetTank is first called.
                SetTank(currentTankID);
                break;
        }
    }

    void Awake()
    {
        instance = this;
        
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.TASK_Update, OnEvent);
    }

    void OnDestroy()
    {
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.TASK_Update, OnEvent);
    }
    int currentTankID;
    public void SetTank(int tankID)
    {
        currentTankID = tankID;
        List<uint> all = TaskManager.GetTasks((uint)tankID,false);
        List<uint> tasks = new List<uint>();
        for (int i = 0; i < all.Count; i++)
        {
            // Tasks whose state is 2 are left out of both the rows and the title count.
            if (Table.TaskDaily.Get(all[i]).state != 2)
                tasks.Add(all[i]);
        }

        if (grid != null)
        {
            // Gives SmartGrid the needed row count and the first child as the template; the loop
            // then uses children 0 to Count-1.
            Common.SmartGrid(grid, tasks.Count, grid.transform.GetChild(0).gameObject);
            for (int i = 0; i < tasks.Count; i++)
            {
                Table.TaskDaily td = Table.TaskDaily.Get(tasks[i]);
                Transform tf = grid.transform.GetChild(i);

                UILabel label = tf.gameObject.GetComponent<UILabel>();
                label.gameObject.SetActive(true);
                // The name carries the task ID that OnClickTask and OnClickReward parse.
                label.gameObject.name = tasks[i].ToString();
                label.text = td.Name;

                UILabel complete = tf.FindChild("complete").gameObject.GetComponent<UILabel>();
                UILabel reward = tf.FindChild("reward").gameObject.GetComponent<UILabel>();
                switch (td.state)
                {
					case TaskMgr.TaskDailyState.none:
                        // Shows progress such as "3/5" and hides the reward label.
                        complete.text = string.Format("{0}/{1}", td.completed, td.Cvalue);
                        complete.alpha = 1;
                        reward.alpha = 0;
                        UIEventListener.Get(label.gameObject).onClick = OnClickTask;
                        break;
					// A finished task shows the reward label in place of progress, and clicking it
					// opens the reward screen.
					case TaskMgr.TaskDailyState.over:
                        complete.alpha = 0;
                        reward.alpha = 1;
                        UIEventListener.Get(label.gameObject).onClick = OnClickReward;
                        break;
                }
            }


            // The count is appended after the localized prefix.
            title.text = Common.Localized("可用任务: ") + tasks.Count;
            scroll.ResetPosition();
        }
    }

    void OnClickReward(GameObject go)
    {
        // Focuses the summary screen on this task, parsed as int, before the task scenario loads.
        UITaskSummary.focus = int.Parse(go.name);
        SystemLoader.LoadScenerio(EScenario.task);
    }
    void OnClickTask(GameObject go)
    {
        // Parsed as uint, matching the IDs used in the task tables.
        UITaskDetail.taskID = uint.Parse(go.name);
        SystemLoader.LoadScenerio(EScenario.taskDetail);
    }
}
