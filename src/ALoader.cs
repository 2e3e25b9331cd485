using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the scenario loaders (Loader_*). SystemLoader opens a scenario with Reset and
/// LoadResources; LoadResources queues the screen prefabs with AddResToAsyncLoad and runs
/// StartAsyncLoad, which shows them (a kept prefab is made once and then reused through
/// LoaderManager; a frame passes for each prefab not made yet, then all show in one frame), tells
/// SystemLoader the scenario has loaded and calls OnFinish. OnClose hides what the scenario showed and destroys what it made.
/// </summary>
public abstract class ALoader : ILoader
{
    /// <summary>
    /// One queued prefab: its path and whether the copy is kept (shared through LoaderManager)
    /// after the scenario closes.
    /// </summary>
    protected class LoadRes
    {
        public string path;
        public bool keep;

        public LoadRes(string path, bool keep)
        {
            this.path = path;
            this.keep = keep;
        }
    }

    /// <summary>
    /// The loader whose scenario is shown or loading, and the one shown before it.
    /// </summary>
    public static ALoader current;
    public static ALoader prev;

    /// <summary>
    /// Time.time when the last scenario finished loading.
    /// </summary>
    public static float loaderFinishTime;

    // Run once, after the named scenario next finishes loading.
    private static Dictionary<EScenario, Action> onFinish = new Dictionary<EScenario, Action>();

    protected EScenario scenario;
    protected List<LoadRes> resList = new List<LoadRes>();
    // Kept copies this scenario shows, and the copies it made (or was given) that die with it.
    protected List<GameObject> keeps = new List<GameObject>();
    protected List<GameObject> loads = new List<GameObject>();
    // Changed by Reset, OnClose and Clear, so a load still running for an earlier opening stops.
    private int loadSerial;

    public void SetScenario(EScenario e)
    {
        scenario = e;
    }

    public EScenario GetScenario()
    {
        return scenario;
    }

    public abstract void LoadResources(Parameters p);

    /// <summary>
    /// Queues the prefab at path for the next StartAsyncLoad. A kept prefab is shared by every
    /// scenario that keeps it (e.g. UI/UIPlayerBasicProp) and survives its closing, hidden.
    /// </summary>
    public void AddResToAsyncLoad(string path, bool keep = false)
    {
        foreach (LoadRes res in resList)
        {
            if (res.path == path)
                return;
        }
        resList.Add(new LoadRes(path, keep));
    }

    /// <summary>
    /// Shows the queued prefabs under the UI root, then finishes the load: this loader becomes
    /// current, SystemLoader's current scenario is set and OnFinish runs with p. Run it as a
    /// coroutine (SystemLoader.Instance.StartCoroutine).
    /// </summary>
    public IEnumerator StartAsyncLoad(Parameters p)
    {
        if (current != this)
        {
            // One scenario at a time: one whose load is still running stops and is closed.
            if (current != null)
                current.OnClose();
            prev = current;
            current = this;
        }
        int serial = ++loadSerial;
        InitCamera();

        List<LoadRes> list = new List<LoadRes>(resList);
        foreach (LoadRes res in list)
        {
            // A frame for each prefab not made yet, as an asynchronous load takes.
            if (!res.keep || Singleton<LoaderManager>.Instance.Get(res.path) == null)
                yield return null;
            if (serial != loadSerial)
                yield break;
        }
        // The load ends a frame later at the soonest, after the caller's LoadResources has done;
        // the screens show in the frame that gives them OnInit, so OnInit runs before their Start.
        yield return null;
        if (serial != loadSerial)
            yield break;

        foreach (LoadRes res in list)
        {
            GameObject go = res.keep ? Singleton<LoaderManager>.Instance.Get(res.path) : null;
            if (go == null)
            {
                go = Common.GenerateResource(res.path, ObjectState.State.Normal);
                if (go == null)
                    continue;
                Common.AddToUI(go);
                if (res.keep)
                {
                    Singleton<LoaderManager>.Instance.Add(res.path, go);
                    NGUITools.AddMissingComponent<PreLoaded>(go);
                }
            }
            if (res.keep)
            {
                if (!keeps.Contains(go))
                    keeps.Add(go);
            }
            else
            {
                loads.Add(go);
            }
            go.SetActive(true);
        }

        loaderFinishTime = Time.time;
        SystemLoader.LoadScenarioFinish();
        OnFinish(p);
    }

    /// <summary>
    /// The screens of the scenario are shown: each screen script (UIController) gets p in OnInit,
    /// then the action set with SetOnFinish for this scenario runs once.
    /// </summary>
    public virtual void OnFinish(Parameters p)
    {
        foreach (UIController screen in GetScreens())
            screen.OnInit(p);

        Action action;
        if (onFinish.TryGetValue(scenario, out action))
        {
            onFinish.Remove(scenario);
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// The scenario is opened again while it is the current one: it closes and loads afresh.
    /// </summary>
    public virtual void ReLoad(Parameters p)
    {
        OnClose();
        Reset();
        LoadResources(p);
    }

    /// <summary>
    /// Leaves the scenario: its screens get OnExit, kept copies are hidden and the others are
    /// destroyed.
    /// </summary>
    public virtual void OnClose()
    {
        loadSerial++;
        foreach (UIController screen in GetScreens())
            screen.OnExit();
        foreach (GameObject go in keeps)
        {
            if (go != null)
                go.SetActive(false);
        }
        keeps.Clear();
        DestroyLoads();
    }

    /// <summary>
    /// Empties the queue before LoadResources fills it again; a load still running stops, and what
    /// it already showed (a scenario opened again before it finished) is closed.
    /// </summary>
    public virtual void Reset()
    {
        if (keeps.Count > 0 || loads.Count > 0)
            OnClose();
        loadSerial++;
        resList.Clear();
    }

    /// <summary>
    /// Drops everything the scenario holds: the queue, the copies it made (destroyed) and the kept
    /// copies it showed (left to LoaderManager).
    /// </summary>
    public virtual void Clear()
    {
        loadSerial++;
        foreach (GameObject go in loads)
        {
            if (go == null)
                continue;
            foreach (UIController screen in go.GetComponents<UIController>())
                screen.OnExit();
        }
        DestroyLoads();
        keeps.Clear();
        resList.Clear();
    }

    /// <summary>
    /// go (made while the scenario is shown, e.g. a room's "uihandler") is destroyed when the
    /// scenario closes.
    /// </summary>
    public void AddLoads(GameObject go)
    {
        if (go != null && !loads.Contains(go))
            loads.Add(go);
    }

    private void DestroyLoads()
    {
        foreach (GameObject go in loads)
        {
            if (go != null)
                UnityEngine.Object.Destroy(go);
        }
        loads.Clear();
    }

    /// <summary>
    /// The script T on the root of one of the prefabs the scenario shows, or null.
    /// </summary>
    protected T GetScreen<T>() where T : Component
    {
        List<GameObject> shown = new List<GameObject>(keeps);
        shown.AddRange(loads);
        foreach (GameObject go in shown)
        {
            if (go == null)
                continue;
            // GetComponents: a placeholder's GetComponent would add the script it lacks.
            T[] screens = go.GetComponents<T>();
            if (screens.Length > 0)
                return screens[0];
        }
        return null;
    }

    private List<UIController> GetScreens()
    {
        List<UIController> screens = new List<UIController>();
        foreach (GameObject go in keeps)
        {
            if (go != null)
                screens.AddRange(go.GetComponents<UIController>());
        }
        foreach (GameObject go in loads)
        {
            if (go != null)
                screens.AddRange(go.GetComponents<UIController>());
        }
        return screens;
    }

    /// <summary>
    /// action runs once, after scenario e next finishes loading.
    /// </summary>
    public static void SetOnFinish(EScenario e, Action action)
    {
        onFinish[e] = action;
    }

    /// <summary>
    /// The copies kept across scenarios (LoaderManager's keep list).
    /// </summary>
    public static List<GameObject> GetKeepList()
    {
        return Singleton<LoaderManager>.Instance.keepList;
    }

    /// <summary>
    /// Destroys the kept copies and empties the keep list (BattleLoading, before a battle, passes
    /// its own screen as except; that screen is not on the list).
    /// </summary>
    public static void ClearKeepLoaded(GameObject except = null)
    {
        Singleton<LoaderManager>.Instance.ClearKeepLoaded(except);
    }

    /// <summary>
    /// Sets the cameras up for a new screen: the garage camera is off (screens that show the tank
    /// turn it on when they finish) and the UI camera clears to black in the lobby, or only its
    /// depth over the battle world.
    /// </summary>
    public static void InitCamera()
    {
        if (UIWareHouseTankCamera.mainCamera != null)
            UIWareHouseTankCamera.mainCamera.gameObject.SetActive(false);
        if (SystemLoader.uiCamera != null)
        {
            bool battle = LevelManagerBase.instance != null || LevelManagerBase.GetState() != LevelManagerBase.BattleState.none;
            SystemLoader.UICamUseSolid(!battle);
        }
    }
}
