/*
 * Runs the login and hot-update flow as an ordered queue of named steps for one mode. Active sets
 * the mode, and Reset rebuilds the queue and starts its first step. Each step runs a start
 * delegate once, and Update then polls its monitor every frame so that a timeout can restart the
 * queue. Game events registered in RegEvents move the queue along, insert extra download steps or
 * repeat a step. When the queue runs out, Finish acts for the mode and destroys the object, and
 * OnDestroy then unregisters the events and reports to IPServerManager.
 */
using System;
using System.Collections.Generic;
using DortaLix;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Chooses which steps Reset queues and what Finish does when they are done; the default is
    /// login.
    /// </summary>
    public enum Step
    {
        update = 0,
        login = 1,
        serverList = 2,
        token = 3,
    }

    /// <summary>
    /// Runs once, when a step starts.
    /// </summary>
    private delegate void LoginAction();

    /// <summary>
    /// Polled every frame while its step is current, and used for timeouts; a null monitor means
    /// the step never times out.
    /// </summary>
    private delegate void LoginActionMonitor();

    /// <summary>
    /// Pairs a step's start delegate with its monitor and records when the step started, so
    /// monitors can measure how long it has been waiting.
    /// </summary>
    private class Action
    {
        /// <summary>
        /// Static and shared, so event handlers, monitors and InsertAction all see the step that
        /// started most recently.
        /// </summary>
        public static Action current;

        private LoginAction action;
        private LoginActionMonitor run;
        public float actionStartTime;
        private string name;

        public Action(string s, LoginAction a, LoginActionMonitor f)
        {
            name = s;
            action = a;
            run = f;
        }

        public void Start()
        {
            Debug.Log("执行步骤>>" + name);
            // Set before the start delegate runs, so a start delegate that raises an event at once
            // already sees this step as current.
            current = this;
            actionStartTime = Time.time;
            if (action != null)
            {
                action();
            }
            // In update mode, each started step adds loadingStep to the running progress value.
            if (showLoading)
            {
                currentLoadingStep += loadingStep;
                UILoadingStupid.instacne.SetProgress(currentLoadingStep);
            }
        }

        public void Run()
        {
            if (run != null)
            {
                run();
            }
        }

        public void Done()
        {
            Common.HideLoading();
        }
    }

    /// <summary>
    /// Set by GetInstance; creating the component any other way skips RegEvents, so no events would
    /// drive the queue.
    /// </summary>
    public static LoginManager instance;
    /// <summary>
    /// Index of the next step to start, so the current step is normally the one at actionIdx - 1.
    /// </summary>
    private int actionIdx;
    private List<Action> actions = new List<Action>();
    /// <summary>
    /// Seconds a monitored step may wait, counted from its actionStartTime.
    /// </summary>
    private float recvTimeout = 10f;
    private Step step = Step.login;

    public static bool showLoading;
    public static float loadingStep;
    public static float currentLoadingStep;

    public static LoginManager GetInstance()
    {
        if (instance != null)
        {
            return instance;
        }
        // Creates a new GameObject that Finish later destroys, so the next call after a finished
        // flow builds a fresh manager.
        GameObject game = new GameObject("LoginManager");
        instance = game.AddComponent<LoginManager>();
        instance.RegEvents();
        return instance;
    }

    /// <summary>
    /// Appends to the end of the queue without starting the step, so Reset adds all of them first
    /// and then calls RunNext.
    /// </summary>
    private void AddAction(string s, LoginAction a, LoginActionMonitor f)
    {
        var act = new Action(s, a, f);
        actions.Add(act);
        Debug.Log("添加步骤>>" + s);
    }

    private void RunAction()
    {
    }

    /// <summary>
    /// Every event here goes to OnRecvBattleEvent, and UnRegEvents removes the same set in
    /// OnDestroy.
    /// </summary>
    private void RegEvents()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_ConnectedIPServerFail, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_ConnectedIPServerSucc, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_GetMailServer, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_GetServerIPList, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_GetUserID, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_TokenFail, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.Login_TokenSuccess, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_CheckMDDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_VersionDownloaded, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_FirstStartDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_CompareVersion, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_DownloadUpdatedDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_CompareResDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.HotFix_DownloadUpdateTipDone, OnRecvBattleEvent);
    }

    private void UnRegEvents()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_ConnectedIPServerFail, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_ConnectedIPServerSucc, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_GetMailServer, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_GetServerIPList, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_GetUserID, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_TokenFail, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.Login_TokenSuccess, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_CheckMDDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_VersionDownloaded, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_FirstStartDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_CompareVersion, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_DownloadUpdatedDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_CompareResDone, OnRecvBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.HotFix_DownloadUpdateTipDone, OnRecvBattleEvent);
    }

    /// <summary>
    /// Success events usually call RunNext, a failed connection rebuilds the whole queue, and a
    /// failed token repeats only the current step.
    /// </summary>
    protected virtual void OnRecvBattleEvent(GameEventType ev, object[] args)
    {
        GameEventType type = ev;
        switch (type)
        {
            case GameEventType.Login_ConnectedIPServerFail:
                Reset();
                break;
            case GameEventType.Login_ConnectedIPServerSucc:
                RunNext();
                break;
            case GameEventType.Login_GetMailServer:
                IPServerManager.Instance.OnGetMail(args[0] as byte[]);
                RunNext();
                break;
            case GameEventType.Login_GetServerIPList:
                IPServerManager.Instance.OnGetServerList(args[0] as byte[]);
                IPServerManager.Instance.CheckLoginServer();
                RunNext();
                break;
            // Stores the user id but does not advance; the current step stays until another event
            // moves it on or its monitor times out.
            case GameEventType.Login_GetUserID:
                IPServerManager.Instance.OnGetUserID(args[0] as byte[]);
                break;
            case GameEventType.HotFix_CheckMDDone:
                // When resources need updating, a download step is placed right after the current
                // one and started at once; otherwise the queue moves on.
                if (GameUpdater.needUpdateRes)
                {
                    InsertAction("downloadRes", GameUpdater.DoUpdateRes, null);
                }
                else
                {
                    RunNext();
                }
                break;
            case GameEventType.HotFix_CompareResDone:
                if (GameUpdater.updates.Count > 0)
                {
                    InsertAction("downloadUpdatedFiles", GameUpdater.DownLoadUpdatedFiles, null);
                }
                else
                {
                    RunNext();
                }
                break;
            case GameEventType.HotFix_VersionDownloaded:
            case GameEventType.HotFix_DownloadUpdateTipDone:
                RunNext();
                break;
            case GameEventType.HotFix_CompareVersion:
                RunNext();
                break;
            case GameEventType.HotFix_FirstStartDone:
                RunNext();
                break;
            case GameEventType.HotFix_DownloadUpdatedDone:
                RunNext();
                break;
            case GameEventType.Login_TokenFail:
                // Starts the current step again, which also resets its start time and so restarts
                // its timeout.
                Action.current.Start();
                break;
            case GameEventType.Login_TokenSuccess:
                RunNext();
                break;
        }
    }

    /// <summary>
    /// Starts the next step, or calls Finish once every step has been started. The progress bar
    /// gets (actionIdx + 1) / (Count + 1): with 3 steps, starting the first gives 2/4 = 0.5 and
    /// starting the last gives 4/4 = 1.0.
    /// </summary>
    private void RunNext()
    {
        if (actionIdx <= actions.Count - 1)
        {
            actions[actionIdx++].Start();
            if (UILoadingStupid.instacne != null)
            {
                UILoadingStupid.instacne.SetProgress((actionIdx + 1) / (actions.Count + 1.0f));
            }
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Login mode adds nothing here. Token mode may enter the game through the UIStart component on
    /// the current UI, and server-list mode opens the server list UI. Every mode ends by destroying
    /// the object.
    /// </summary>
    private void Finish()
    {
        if (step == Step.login)
        {
        }
        else if (step == Step.token)
        {
            if (SysEnv.isToKenEnterGame)
            {
                GameObject game = UIManager.Instance.currentUI;
                var start = game.GetComponent<UIStart>();
                if (start)
                {
                    start.OnStart(null);
                }
            }
        }
        else if (step == Step.serverList)
        {
            UIManager.Instance.PushUI("UI/IPServer/UIIPServer");
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Runs after Finish destroys the object. It clears shared state so that a later manager does
    /// not see a stale current step, and it passes true to Done only in login mode.
    /// </summary>
    private void OnDestroy()
    {
        Common.HideLoading();
        UnRegEvents();
        actions.Clear();
        Action.current = null;
        if (IPServerManager.Instance)
        {
            IPServerManager.Instance.Done(step == Step.login);
        }
    }

    private void RedoAction()
    {
        Action.current.Start();
    }

    /// <summary>
    /// Puts the new step just after the current one, which is the slot actionIdx points to, so
    /// RunNext starts it at once. If the current step is not found, the step goes to index 0.
    /// Nothing happens when no step is current.
    /// </summary>
    private void InsertAction(string s, LoginAction a, LoginActionMonitor f)
    {
        if (Action.current != null)
        {
            GameUpdater.Log(">>插入步骤=" + s);
            int idx = 0;
            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i] == Action.current)
                {
                    idx = i + 1;
                    break;
                }
            }
            actions.Insert(idx, new Action(s, a, f));
            RunNext();
        }
    }

    /// <summary>
    /// Puts act before actBefore without starting it, or at index 0 if actBefore is not in the
    /// list; a null actBefore adds nothing.
    /// </summary>
    private void InsertActionNotRun(Action act, Action actBefore)
    {
        if (actBefore != null)
        {
            int idx = 0;
            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i] == actBefore)
                {
                    idx = i;
                    break;
                }
            }
            actions.Insert(idx, act);
        }
    }

    private Action GetLastAction()
    {
        // Throws ArgumentOutOfRangeException when the queue is empty.
        return actions[actions.Count - 1];
    }

    /// <summary>
    /// Rebuilds the queue for the current mode from scratch and starts its first step; the timeout
    /// monitors and a failed connection also call this as their retry path.
    /// </summary>
    private void Reset() 
    {
        actions.Clear();
        actionIdx = 0;
        Action.current = null;
        showLoading = false;
        loadingStep = 0;
        currentLoadingStep = 0;
        if (step == Step.update)
        {
            SDKManager.LogEvent("update");
            // Only update mode turns on per-step loading progress in Action.Start.
            showLoading = true;
            AddAction("checkVersion", GameUpdater.DoCheckVersion, null); 
            AddAction("comperVersion", GameUpdater.DoCompareVersion, null); 
            AddAction("enterLogin", GameUpdater.StartGame, null);
        }
        if (step == Step.login)
        {
            SDKManager.LogEvent("login_gameserver");
            // Only login mode calls CheckLoginServer here, before the connection step is queued.
            IPServerManager.Instance.CheckLoginServer();
            AddAction("connectIPServer", IPServerManager.onReConnect, CheckIPServerConnection);
            AddAction("getUserID", IPServerManager.Send_ID_PLAYER_GETID, CheckPlayerID);
        }
        if (step == Step.token)
        {
            SDKManager.LogEvent("token");
            AddAction("connectIPServer", IPServerManager.onReConnect, CheckIPServerConnection);
            AddAction("getUserID", IPServerManager.Send_ID_PLAYER_GETID, CheckPlayerID);
        }
        if (step == Step.serverList)
        {
            SDKManager.LogEvent("server_list");
            AddAction("connectIPServer", IPServerManager.onReConnect, CheckIPServerConnection);
            AddAction("getServerList", IPServerManager.Send_ID_SERVER_GETLIST, CheckSendServerList);
        }
        RunNext();
        // The loading screen is shown after the first step has started, and Action.Done or
        // OnDestroy hides it.
        if (step == Step.login)
        {
            Common.ShowLoading(int.MaxValue);
        }
    }

    /// <summary>
    /// Moves on instead of retrying once the wait passes recvTimeout.
    /// </summary>
    private void CheckUpdateTip()
    {
        // With the step started at 3.0 s and a timeout of 10 s, this becomes true once Time.time
        // is past 13.0.
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            RunNext();
        }
    }

    /// <summary>
    /// Public entry point: obtain the object through GetInstance first, then call this with the
    /// mode to run.
    /// </summary>
    public void Active(Step s)
    {
        step = s;
        Reset();
    }

    private void CheckIPServerConnection()
    {
        // A connection that takes longer than the timeout rebuilds the queue and so starts again
        // with a new connection attempt.
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            SDKManager.LogEvent("connect_ipserver_timeout");
            Reset();
        }
    }

    private void CheckSendServerList()
    {
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            Debug.Log("获取 server 超时");
            SDKManager.LogEvent("get_server_list_timeout");
            Reset();
        }
    }

    /// <summary>
    /// After the timeout, shows a message box whose OK button loads the Launcher scene. The check
    /// repeats every frame for as long as this step stays current.
    /// </summary>
    private void CheckVersionStatus()
    {
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            Debug.Log("获取 Version文件 超时");
            var a = Common.Localized("获取 Version 文件 超时");
            UIMessageBox.Show(a, () => { SceneManager.LoadScene("Launcher"); }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }

    private void CheckMDStatus()
    {
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            var a = Common.Localized("获取 MD文件 超时");
            UIMessageBox.Show(a, () => { SceneManager.LoadScene("Launcher"); }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }

    private void CheckSendMail()
    {
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            Debug.Log("获取mail server 超时");
            Reset();
        }
    }

    /// <summary>
    /// Retries the whole queue if no event moves the queue past the user-id step before the
    /// timeout.
    /// </summary>
    private void CheckPlayerID()
    {
        if (Time.time > Action.current.actionStartTime + recvTimeout)
        {
            Debug.Log("获取 uid 超时");
            SDKManager.LogEvent("get_uid_timeout");
            Reset();
        }
    }

    /// <summary>
    /// Polls the current step's monitor every frame; nothing runs before Reset or after OnDestroy
    /// clears the current step.
    /// </summary>
    private void Update()
    {
        if (Action.current != null)
        {
            Action.current.Run();
        }
    }
}
