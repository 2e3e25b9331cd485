/*
 * Holds the server's daily task list, works out which tasks each tank may take and tracks reward
 * container state. GlobalRegister hooks the protocol handlers. A full list response replaces the
 * list, copies progress onto TaskDaily table rows and rebuilds the per-tank index. Update
 * responses patch rows and list entries in place. Each handler fires an event for the UI, and the
 * readers need a list response to have arrived first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DortaLix;
using Struct;
using DataWrapper;
using Table;

namespace DataWrapper
{
    public class TaskManager : MonoBehaviour
    {
        //每日任务
        static List<DailyTaskInfo> dailyTasks;

        public class TaskComparison
        {
            /// <summary>
            /// Order: null entries first, then completed tasks, then other states with lower state
            /// values ahead. Within one incomplete state, higher table gold comes first, and
            /// completed tasks compare equal to each other.
            /// </summary>
            public int Compare(DailyTaskInfo x, DailyTaskInfo y)
            {
                if (x == null)
                {
                    if (y == null)
                        return 0;
                    return -1;
                }

                if (y == null)
                    return 1;

                if (x.state == y.state)
                {
                    if (x.state == (int)DailyTaskInfo.State.complete)
                        return 0;

                    var tableX = TaskDaily.Get((uint)x.id);
                    var tableY = TaskDaily.Get((uint)y.id);

                    if (tableX.Gold > tableY.Gold)
                        return -1;

                    if (tableY.Gold > tableX.Gold)
                        return 1;

                    // Equal gold orders by ID: the higher ID sorts after, and equal IDs
                    // give 0.
                    if (tableY.Gold == tableX.Gold)
                        return tableX.ID.CompareTo(tableY.ID);

                    return 0;
                }

                if (x.state == (int)DailyTaskInfo.State.complete)//完成条件大于未完成
                    return -1;
                else if (y.state == (int)DailyTaskInfo.State.complete)
                    return 1;
                else if (x.state > y.state)//未完成且未领取大于未完成领取条件
                    return 1;

                return -1;
            }
        }
        public static List<DailyTaskInfo> GetSortedTasks()
        {
            // Sorts the shared list in place and returns that same list object.
            dailyTasks.Sort(new TaskComparison().Compare);

            return dailyTasks;
        }

        //tankID, taskID
        static Dictionary<uint, List<uint>> tankTasks = new Dictionary<uint, List<uint>>();

        /// <summary>
        /// Handlers are added with +=, so calling this again adds them a second time.
        /// </summary>
        public static void GlobalRegister()
        {
            Message.Proto.delegate_DailyTaskListRsp += OnDailyTaskList;
            Message.Proto.delegate_DailyTaskUpdateRsp += OnDailyTaskUpdate;

            //开箱开奖
            Message.Proto.delegate_ContainerOpenRsp += OnContainerOpenReward;
            //开箱信息
            Message.Proto.delegate_ContainerInfoRsp += OnContainerInfo;
        }

        public static bool HasTaskComplete()
        {
            foreach(var info in dailyTasks)
            {
                if (info.state == (int)DailyTaskInfo.State.complete)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search by task ID; null when absent.
        /// </summary>
        static DailyTaskInfo GetTask(int id)
        {
            for(int i=0;i<dailyTasks.Count;i++)
            {
                if (dailyTasks[i].id == id)
                    return dailyTasks[i];
            }

            return null;
        }

        /// <summary>
        /// Updates each entry's table row and list entry in place, then fires TASK_Update once. The
        /// per-tank index is not rebuilt, because it depends on table filters and tank data, not on
        /// progress.
        /// </summary>
        static void OnDailyTaskUpdate(Message.DailyTaskUpdateRsp p)
        {
            foreach(var t in p.list)
            {
                var tab = TaskDaily.Get((uint)t.id);
                tab.completed = t.value;
                tab.state = t.state;

                var info = GetTask(t.id);
                info.state = t.state;
                info.value = t.value;
            }

            Singleton<EventManager>.Instance.FireEvent(GameEventType.TASK_Update);
        }

        static void OnDailyTaskList(Message.DailyTaskListRsp p)
        {
            // Keeps the response's own list as the shared task list.
            dailyTasks = p.list;
            foreach (var t in dailyTasks)
            {
                var tab = TaskDaily.Get((uint)t.id);
                tab.completed = t.value;
                tab.state = t.state;
            }

            InitTasks();

            Singleton<EventManager>.Instance.FireEvent(GameEventType.TASK_Update);
        }

        /// <summary>
        /// With owned false, returns the stored task IDs for the tank. With owned true, returns
        /// them only if the player has that tank and it is not in battle. Both paths return null
        /// otherwise and hand back the stored list itself.
        /// </summary>
        public static List<uint> GetTasks(uint tankID, bool owned)
        {
            if (!owned)//如果没坦克信息，查询所有坦克的任务
            {
                if (tankTasks.ContainsKey(tankID))
                    return tankTasks[tankID];

                return null;
            }

            var tank = Player.instance.FindTank((int)tankID);
            if (tank != null)
            {
                if (tankTasks.ContainsKey(tankID) && !tank.isInBattle())//除去战车上阵则不能再执行
                    return tankTasks[tankID];
            }
            return null;
        }

        /// <summary>
        /// 每日任务 服务器组织发送下来
        /// </summary>
        public static void InitTasks()
        {
            // Rebuilds the index from scratch: each tank in Tank.datas gets an entry, possibly
            // empty, of daily tasks whose filters it meets. A zero country or type in the table
            // means any, and level bounds are inclusive. A task with TankLevelMin 3 and
            // TankLevelMax 5 skips a level 6 tank.
            tankTasks.Clear();

            foreach(var tank in Tank.datas.Values)
            {
                List<uint> tanktasks = new List<uint>();
                tankTasks.Add(tank.ID, tanktasks);

                foreach(var task in dailyTasks)
                {
                    var tab = TaskDaily.Get((uint)task.id);
                    //判断筛选条件
                    if (tab.TankCountry != 0 && tab.TankCountry != ushort.Parse(tank.GetCountry()))
                        continue;

                    if (tank.Level < tab.TankLevelMin || tank.Level > tab.TankLevelMax)
                        continue;

                    if (tab.TankType != 0 && tank.Type != tab.TankType)
                        continue;

                    tanktasks.Add(tab.ID);
                }
            }
        }

        //开箱界面
        public class ContainerInfo
        {
            /// <summary>
            /// Count and three timers from the container info response; OnContainerInfo treats a
            /// timer at zero or below as ready.
            /// </summary>
            public int count;
            public int time1;
            public int time2;
            public int time3;
        }

        public class ContainerOpenBoxInfo
        {
            public int type;
            public int id;
            public bool isTankToCoin;
        }

        /// <summary>
        /// Single shared instances overwritten by each response; the getters return them directly,
        /// so readers see later changes.
        /// </summary>
        static ContainerInfo containerInfo = new ContainerInfo();
        static ContainerOpenBoxInfo openBoxInfo = new ContainerOpenBoxInfo();

        public static ContainerInfo GetContainerInfo()
        {
            return containerInfo;
        }

        public static ContainerOpenBoxInfo GetOpenBoxInfo()
        {
            return openBoxInfo;
        }
        /// <summary>
        /// Set by OnContainerInfo and pushed to the red point marker.
        /// </summary>
        public static bool canOpenBox =true;
        /// <summary>
        /// Stores the opened box's result; the UI learns of it through TASK_UpdateBoxReward.
        /// </summary>
        static void OnContainerOpenReward(Message.ContainerOpenRsp rsp)
        {
            openBoxInfo.type = rsp.type;
            openBoxInfo.id = rsp.id;
            openBoxInfo.isTankToCoin = rsp.isTankToCoin;
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TASK_UpdateBoxReward);
        }

        static void OnContainerInfo(Message.ContainerInfoRsp rsp)
        {

            containerInfo.count = rsp.count1;
            containerInfo.time1 = rsp.time1;
            containerInfo.time2 = rsp.time2;
            containerInfo.time3 = rsp.time3;


            // Fires before canOpenBox is recomputed, so handlers of this event still see the
            // previous value.
            Singleton<EventManager>.Instance.FireEvent(GameEventType.TASK_UpdateBoxInfo);

            // Openable when the first timer ran out with count above zero, or when the second or
            // third timer ran out. Example: time1 0 with count 0, time2 5 and time3 0 gives true
            // through the third timer.
            if(rsp.time1<=0&&containerInfo.count>0)
            {
                canOpenBox = true;
            }
            else if(rsp.time2<=0)
            {
                canOpenBox = true;
            }
            else if(rsp.time3<=0)
            {
                canOpenBox = true;
            }
            else
            {
                canOpenBox = false;
            }

            RedPointManager.Trigger(RedPointModule.openBox, canOpenBox);
            Debug.Log("OnContainerInfo");

        }
    }
}
