/*
 * Drives the settings panel: five tab widgets shown by alpha, toggle buttons bound to
 * BattleSettings booleans, language buttons bound to SysEnv.region, and sliders for camera
 * sensitivity and audio volume. Awake binds everything, then keeps the panel open outside battle
 * (state none) and hides it in battle. Toggles write through at once, and audio sliders change
 * AudioController volumes live; all slider values are written back and saved only on exit.
 * OnEnable always opens tab 1 and, outside battle, hooks exit into UIPlayerBasicProp's return
 * callback, which OnDisable clears.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIBattleSetting : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; read by the static OnExitCustomJoystick.
    /// </summary>
    public static UIBattleSetting instance;
    /// <summary>
    /// Buttons keyed by uiMap name, filled by CreateButton; FindButton returns null for keys never
    /// created.
    /// </summary>
    protected Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

    public UIWidget controlSetting;
    public UIWidget soundSetting;
    public UIWidget graphicSetting;
    public UIWidget customSetting;
    public UIWidget languageSetting;

    public UIWidget header;

    /// <summary>
    /// Tab currently shown at alpha 1, or null when none is; null makes the next ActivateSetting
    /// bind whatever tab it is given.
    /// </summary>
    protected UIWidget currentSettingWidget;

    protected UIObjectMap uiMap;

    protected UISlider camSensitveSlider;
    protected UISlider sniperCamSensitiveSlider;
    protected UISlider sniperCamLockedSensitiveSlider;
    protected UISlider lockSensitiveSlider;
    protected UISlider stopTurnSlider;
    protected UISlider bgmSlider;
    protected UISlider engineSlider;
    protected UISlider fireSlider;
    protected UISlider voiceSlider;

    void OnDestroy()
    {
        instance = null;
    }

    void Awake()
    {
        instance = this;
        uiMap = GetComponent<UIObjectMap>();
        BindButtons();
        BindSliders();
        Init();

        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.none)
        {
            // 是否在主城的尝试
            gameObject.SetActive(true);
            UIPlayerBasicProp.instance.returnCallback = OnClickExit;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Looks up the object by key in uiMap and renames it to the key. A repeated key replaces the
    /// stored object, and a null func leaves the click handler untouched.
    /// </summary>
    protected void CreateButton(string name, UIEventListener.VoidDelegate func)
    {
        var item = uiMap.Get(name);
        item.name = name;

        if (!buttons.ContainsKey(name))
        {
            buttons.Add(name, item);
        }
        else
        {
            buttons[name] = item;
        }
        if (func != null)
        {
            UIEventListener.Get(item).onClick = func;
        }
    }

    protected GameObject FindButton(string name)
    {
        if (buttons.ContainsKey(name))
        {
            return buttons[name];
        }
        return null;
    }

    private void BindButtons()
    {
        // Exit uses the GameObject overload of OnClickExit. The tab buttons below pass 1 to 5,
        // matching GetSettingRoot: control, sound, graphic, custom, language.
        CreateButton("exit", OnClickExit);

        //switch setting
        CreateButton("control", (GameObject go) => { ActivateSetting(1); });
        CreateButton("sound", (GameObject go) => { ActivateSetting(2); });
        CreateButton("graphic", (GameObject go) => { ActivateSetting(3); });
        CreateButton("custom", (GameObject go) => { ActivateSetting(4); });
        CreateButton("language", (GameObject go) => { ActivateSetting(5); });

        //graphic settings

        CreateButton("autoPerformance", (GameObject go) =>
        {
            // The toggle flips the stored value first, so the check reads the new state: auto on
            // hides the manual graphics group, and auto off shows it.
            ChangeButtonState(go, BattleSettings.type.autoPerformance);
            if (BattleSettings.GetBool(BattleSettings.type.autoPerformance))
            {
                ShowManulPerformance(false);
            }
            else
            {
                ShowManulPerformance(true);
            }
        });
        CreateButton("postEffect", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.postEffect); });
        CreateButton("shadow", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.shadow); });
        CreateButton("track", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.animateTrack); });
        CreateButton("terrainDetail", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.terrainDetail); });
        CreateButton("highTerrain", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.HDTerrain); });

        //control settings
        CreateButton("aimLock", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.aimLock); });
        CreateButton("energySave", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.energySave); });

        //misc setting
        CreateButton("detailedTank", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.detailedTank); });
        CreateButton("standardMove", (GameObject go) => { ChangeButtonState(go, BattleSettings.type.standardMove); });

        // Each language button passes a fixed region code to SysEnv.ChangeRegion, and
        // BindLanguageButtonStates compares the same code to mark it selected.
        CreateButton("chinese", (go) => { SetLanguage(6); });
        CreateButton("arabic", (go) => { SetLanguage(1); });
        CreateButton("russian", (go) => { SetLanguage(30);});
        CreateButton("english", (go) => { SetLanguage(10);});
        CreateButton("japanese", (go) => { SetLanguage(22);});
        CreateButton("traditionalCn", (go) => { SetLanguage(41); });

        // Initial highlights come from stored values; each key must exist, as BindButtonState
        // dereferences what FindButton returns.
        BindLanguageButtonStates();
        BindButtonState(FindButton("terrainDetail"), BattleSettings.type.terrainDetail);
        BindButtonState(FindButton("autoPerformance"), BattleSettings.type.autoPerformance);
        BindButtonState(FindButton("highTerrain"), BattleSettings.type.HDTerrain);
        BindButtonState(FindButton("postEffect"), BattleSettings.type.postEffect);
        BindButtonState(FindButton("shadow"), BattleSettings.type.shadow);
        BindButtonState(FindButton("track"), BattleSettings.type.animateTrack);
        BindButtonState(FindButton("aimLock"), BattleSettings.type.aimLock);
        BindButtonState(FindButton("energySave"), BattleSettings.type.energySave);
        BindButtonState(FindButton("detailedTank"), BattleSettings.type.detailedTank);
        BindButtonState(FindButton("standardMove"), BattleSettings.type.standardMove);
    }

    /// <summary>
    /// Re-marks all language buttons after the change, so only the new region's button shows
    /// selected.
    /// </summary>
    void SetLanguage(int i)
    {
        SysEnv.ChangeRegion(i);
        BindLanguageButtonStates();
    }

    /// <summary>
    /// A button's select child is on only when SysEnv.region equals its code; a region matching
    /// none leaves all six off.
    /// </summary>
    void BindLanguageButtonStates()
    {
        ChangeButtonState(FindButton("chinese"), SysEnv.region == 6);
        ChangeButtonState(FindButton("japanese"), SysEnv.region == 22);
        ChangeButtonState(FindButton("russian"), SysEnv.region == 30);
        ChangeButtonState(FindButton("arabic"), SysEnv.region == 1);
        ChangeButtonState(FindButton("english"),SysEnv.region == 10);
        ChangeButtonState(FindButton("traditionalCn"), SysEnv.region == 41);
    }

    /// <summary>
    /// Only shows the stored state on the select child; it does not change the setting.
    /// </summary>
    private void BindButtonState(GameObject btn, BattleSettings.type type)
    {
        var state = BattleSettings.GetBool(type);
        btn.transform.FindChild("select").gameObject.SetActive(state);
    }

    /// <summary>
    /// Flips the stored bool, writes it through UpdateValue, then mirrors it on the select child;
    /// for example, stored true becomes false and the select child is hidden.
    /// </summary>
    private void ChangeButtonState(GameObject btn, BattleSettings.type type)
    {
        var currentState = BattleSettings.GetBool(type);
        var state = !currentState;
        BattleSettings.UpdateValue(type, state, false);
        ChangeButtonState(btn, state);
    }

    private void ChangeButtonState(GameObject btn, bool b)
    {
        btn.transform.FindChild("select").gameObject.SetActive(b);
    }

    private void BindSliders()
    {
        // Slider keys are uiMap names and do not follow field order: sensitive5 feeds the locked
        // sniper slider and sensitive3 the lock slider.
        camSensitveSlider = uiMap.Get("sensitive1").GetComponent<UISlider>();
        sniperCamSensitiveSlider = uiMap.Get("sensitive2").GetComponent<UISlider>();
        sniperCamLockedSensitiveSlider = uiMap.Get("sensitive5").GetComponent<UISlider>();
        lockSensitiveSlider = uiMap.Get("sensitive3").GetComponent<UISlider>();
        stopTurnSlider = uiMap.Get("sensitive4").GetComponent<UISlider>();
        bgmSlider = uiMap.Get("bgmSlider").GetComponent<UISlider>();
        engineSlider = uiMap.Get("engineSlider").GetComponent<UISlider>();
        fireSlider = uiMap.Get("fireSlider").GetComponent<UISlider>();
        voiceSlider = uiMap.Get("voiceSlider").GetComponent<UISlider>();
        
        // Audio sliders apply volume live on each change, and the voice slider drives both
        // Ambience and voice. Sensitivity sliders have no handler and only reach BattleSettings in
        // SaveSettings.
        bgmSlider.onChange.Add(new EventDelegate(delegate
        {
            AudioController.SetCategoryVolume("BGM", bgmSlider.value);
        }));
        engineSlider.onChange.Add(new EventDelegate(delegate
        {
            AudioController.SetCategoryVolume("UI", engineSlider.value);
        }));
        fireSlider.onChange.Add(new EventDelegate(delegate
        {
            AudioController.SetCategoryVolume("TankSFX", fireSlider.value);
        }));
        voiceSlider.onChange.Add(new EventDelegate(delegate
        {
            AudioController.SetCategoryVolume("Ambience", voiceSlider.value);
            AudioController.SetCategoryVolume("voice", voiceSlider.value);
        }));

        // Each slider starts from its stored float passed through GetRangeFromValue.
        camSensitveSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.camSensitive, BattleSettings.GetFloat(BattleSettings.type.camSensitive));
        sniperCamSensitiveSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.snipeCamSensitive, BattleSettings.GetFloat(BattleSettings.type.snipeCamSensitive));
        lockSensitiveSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.lockSensitive, BattleSettings.GetFloat(BattleSettings.type.lockSensitive));
        stopTurnSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.stopTurnSensitive, BattleSettings.GetFloat(BattleSettings.type.stopTurnSensitive));

        bgmSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.bgmVolume, BattleSettings.GetFloat(BattleSettings.type.bgmVolume));
        engineSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.engineVolume, BattleSettings.GetFloat(BattleSettings.type.engineVolume));
        fireSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.fireVolume, BattleSettings.GetFloat(BattleSettings.type.fireVolume));
        voiceSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.voiceVolume, BattleSettings.GetFloat(BattleSettings.type.voiceVolume));

        sniperCamLockedSensitiveSlider.value = BattleSettings.GetRangeFromValue(BattleSettings.type.snipeCamLockedSensitive, BattleSettings.GetFloat(BattleSettings.type.snipeCamLockedSensitive));
    }

    /// <summary>
    /// Hides the panel and saves; then outside battle it loads the main scenario, and in battle it
    /// shows UIBattle again.
    /// </summary>
    void OnClickExit()
    {
        Activate(false);
        SaveSettings();

        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.none)
        {
            SystemLoader.LoadScenerio(EScenario.main);
        }
        else
        {
            UIBattle.instance.Activate(true);
        }
    }

    /// <summary>
    /// Click-delegate form of OnClickExit; the parameterless form is the one given to
    /// UIPlayerBasicProp.returnCallback.
    /// </summary>
    void OnClickExit(GameObject go)
    {
        OnClickExit();
    }

    /// <summary>
    /// Writes the slider positions back through UpdateValue, then GamePlayerPrefs.Save persists
    /// them; this is the only place the sliders are saved.
    /// </summary>
    void SaveSettings()
    {
        BattleSettings.UpdateValue(BattleSettings.type.camSensitive, camSensitveSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.lockSensitive, lockSensitiveSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.snipeCamSensitive, sniperCamSensitiveSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.stopTurnSensitive, stopTurnSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.snipeCamLockedSensitive, sniperCamLockedSensitiveSlider.value, false);

        BattleSettings.UpdateValue(BattleSettings.type.bgmVolume, bgmSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.engineVolume, engineSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.fireVolume, fireSlider.value, false);
        BattleSettings.UpdateValue(BattleSettings.type.voiceVolume, voiceSlider.value, false);

        GamePlayerPrefs.Save();
    }

    /// <summary>
    /// Static, so stored volumes can be applied without a panel. The mapping matches the slider
    /// handlers: engineVolume to UI, voiceVolume to Ambience and voice, fireVolume to TankSFX,
    /// bgmVolume to BGM.
    /// </summary>
    public static void GlobalInit()
    {
        var bgmSliderV = BattleSettings.GetRangeFromValue(BattleSettings.type.bgmVolume, BattleSettings.GetFloat(BattleSettings.type.bgmVolume));
        var engineSliderV = BattleSettings.GetRangeFromValue(BattleSettings.type.voiceVolume, BattleSettings.GetFloat(BattleSettings.type.voiceVolume));
        var fireSliderV = BattleSettings.GetRangeFromValue(BattleSettings.type.fireVolume, BattleSettings.GetFloat(BattleSettings.type.fireVolume));
        var voiceSliderV = BattleSettings.GetRangeFromValue(BattleSettings.type.engineVolume, BattleSettings.GetFloat(BattleSettings.type.engineVolume));

        AudioController.SetCategoryVolume("UI", voiceSliderV);
        AudioController.SetCategoryVolume("BGM", bgmSliderV);
        AudioController.SetCategoryVolume("Ambience", engineSliderV);
        AudioController.SetCategoryVolume("voice", engineSliderV);
        AudioController.SetCategoryVolume("TankSFX", fireSliderV);
    }

    /// <summary>
    /// Tabs are hidden by alpha rather than deactivated. Clearing currentSettingWidget lets the
    /// next ActivateSetting bind any tab.
    /// </summary>
    private void Init()
    {
        controlSetting.alpha = 0;
        soundSetting.alpha = 0;
        graphicSetting.alpha = 0;
        customSetting.alpha = 0;
        languageSetting.alpha = 0;
        currentSettingWidget = null;
    }

    /// <summary>
    /// Maps 1 to 5 to the tab widgets; any other value returns null, which BindSettings
    /// dereferences, so callers pass only 1 to 5.
    /// </summary>
    private UIWidget GetSettingRoot(int i)
    {
        UIWidget widget = null;
        switch (i)
        {
            case 1:
                widget = controlSetting;
                break;
            case 2:
                widget = soundSetting;
                break;
            case 3:
                widget = graphicSetting;
                break;
            case 4:
                widget = customSetting;
                break;
            case 5:
                widget = languageSetting;
                break;
        }
        return widget;
    }

    /// <summary>
    /// Rebinds only when the requested tab differs from the one shown, so clicking the open tab
    /// does nothing.
    /// </summary>
    public void ActivateSetting(int i)
    {
        if (currentSettingWidget != null)
        {
            if (currentSettingWidget != GetSettingRoot(i))
            {
                BindSettings(i);
            }
        }
        else
        {
            BindSettings(i);
        }
    }

    /// <summary>
    /// Moves alpha from the old tab to the new one, restores the tab row, sets header visibility,
    /// then applies per-tab extras.
    /// </summary>
    private void BindSettings(int i)
    {
        if (currentSettingWidget != null)
        {
            currentSettingWidget.alpha = 0;
        }

        currentSettingWidget = GetSettingRoot(i);
        currentSettingWidget.alpha = 1;

        // The custom tab hides this row, so every bind shows it again first.
        FindButton("custom").transform.parent.gameObject.SetActive(true);

        // Outside battle, the header is turned on only when there is no UIPlayerBasicProp and the
        // header is currently off; every other non-battle case turns it off.
        if (Common.InBattle())
        {
            header.gameObject.SetActive(true);
        }
        else if (!UIPlayerBasicProp.instance && !header.gameObject.activeSelf)
        {
            header.gameObject.SetActive(true);
        }
        else
        {
            header.gameObject.SetActive(false);
        }

        switch (i)
        {
            case 1:
                {
                    header.alpha = 1;
                }
                break;
            case 2:
                {
                    header.alpha = 1;
                }
                break;
            // With auto performance on, the manual graphics group is hidden on opening; with it
            // off, the group is left as it was.
            case 3:
                {
                    header.alpha = 1;
                    if (BattleSettings.GetBool(BattleSettings.type.autoPerformance))
                    {
                        ShowManulPerformance(false);
                    }
                }
                break;
            // Custom makes the header transparent and hides the tab row; when UIPlayerBasicProp
            // exists, Move is called and the header is deactivated as well.
            case 4:
                {
                    header.alpha = 0;

                    if (UIPlayerBasicProp.instance)
                    {
                        UIPlayerBasicProp.instance.Move();
                        header.gameObject.SetActive(false);
                    }

                    FindButton("custom").transform.parent.gameObject.SetActive(false);
                }
                break;
            case 5:
                {
                    header.alpha = 1;
                }
                break;
        }
    }

    /// <summary>
    /// The parent of the postEffect button is treated as the group of manual graphics toggles.
    /// </summary>
    void ShowManulPerformance(bool b)
    {
        FindButton("postEffect").transform.parent.gameObject.SetActive(b);
    }

    public void Activate(bool b)
    {
        gameObject.SetActive(b);
    }

    /// <summary>
    /// Hiding the panel hides the open tab and forgets it, so OnEnable's ActivateSetting(1) always
    /// rebinds tab 1.
    /// </summary>
    void OnDisable()
    {
        if (currentSettingWidget != null) currentSettingWidget.alpha = 0;
        currentSettingWidget = null;
        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.none)
        {
            UIPlayerBasicProp.instance.returnCallback = null;
        }
    }

    /// <summary>
    /// Each enable reopens tab 1 and, outside battle, restores the return callback that OnDisable
    /// cleared.
    /// </summary>
    void OnEnable()
    {
        ActivateSetting(1);

        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.none)
        {
            UIPlayerBasicProp.instance.returnCallback = OnClickExit;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Returns to tab 1 and, two frames later, sets the control tab's UIToggle on; does nothing
    /// when no panel exists.
    /// </summary>
    public static void OnExitCustomJoystick()
    {
        if (instance != null)
        {
            instance.ActivateSetting(1);
            instance.StartCoroutine(instance.RestToggle());
        }
    }

    /// <summary>
    /// Yields two frames before calling Set(true) on the control button's UIToggle.
    /// </summary>
    IEnumerator RestToggle()
    {
        yield return null;
        yield return null;
        instance.FindButton("control").GetComponent<UIToggle>().Set(true);
    }
}
