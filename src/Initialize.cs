/*
 * Boots the game from its first scene. Awake stores the singleton, starts the resource manager in
 * asset-bundle mode, adds a MessageSetting component and hides the updater object, and starts Init
 * itself only when canStartGame is already true. Init is a static coroutine that can also be
 * started from elsewhere. It sets canStartGame and loads the asset manifest and the language. It
 * then either shows the updater and loads Login from that updater's finish callback, or loads
 * Login directly when allowUpdate is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// init sth of game(it's a beginning scene)
/// </summary>
public class Initialize : MonoBehaviour
{
    [HideInInspector]
    public GameUpdater gameUpdater;
    public static Initialize instance;

    public bool allowUpdate = true;
    /// <summary>
    /// Static, so a value set before this scene's Awake decides whether Awake starts Init on its
    /// own; Init sets it to true.
    /// </summary>
    public static bool canStartGame = false;

    public void Awake()
    {
        instance = this;
        ResManager.Instance.Init(ResManager.Pattern.AssetBundle);
        InitHepler();
        // Hidden from the start; Init shows it again only on the allowUpdate path.
        gameUpdater.gameObject.SetActive(false);

        if (canStartGame)
            StartCoroutine(Init());
    }

    void InitHepler()
    {
        gameObject.AddComponent<MessageSetting>();
    }

    /// <summary>
    /// 引擎初始化
    /// </summary>
    public static IEnumerator Init()
    {
        GameUpdater.DetectFirstStart();

        Debug.Log("Init start " + Time.time);
     
        canStartGame = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        yield return null;
        ABsManager.m_AssetBundleManifest = AssetManifest.Init();
        Debug.Log("AssetManifest loaded " + Time.time);

        // Errors during language setup are logged and swallowed, so startup still goes on to the
        // Login load.
        try
        {
            SysEnv.InitLanguage();
            SDKManager.LogEvent("Start_InitLanguage");
            Debug.Log("language loaded " + Time.time);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        if(UILoadingStupid.instacne != null)
        {
            UILoadingStupid.instacne.SetTip(Common.Localized("游戏启动中,请稍后"));
        }
        
        yield return null;
        yield return null;

        // Init reads instance here, so an Initialize must still be alive in the scene by this
        // frame; OnDestroy clears it.
        if (instance.allowUpdate)
        {
            instance.gameUpdater.gameObject.SetActive(true);
            // Login is loaded only when the updater calls this callback, and assigning it replaces
            // any earlier callback.
            GameUpdater.onFinishUpdate =  () =>
            {
                SDKManager.LogEvent("Start_UpdateCompleted");
                ResManager.LoadLevel("Login");
            };
        }
        else
        {
            ResManager.LoadLevel("Login");
        }
    }  

    void OnDestroy()
    {
        instance = null;
    }
}
