/*
 * Bottom tab menu: each button's index in buttons is read as a MenuType, so buttons and selects
 * must follow the enum's order. A click on a different tab moves the highlight and opens that
 * tab's screen, and on enable the highlight follows the scenario being loaded. The current tab and
 * its highlight are static, so all menu instances share them.
 */
using UnityEngine;

public class UIMenu : MonoBehaviour
{
    public enum MenuType
    {
        home = 0,
        friend = 1,
        task = 2,
        achievement = 3,
        activity = 4,
        clans = 5,
        rewards = 6,
        tech = 7,
        rank = 8,
        upgrade = 9,
        member = 10,
        /// <summary>
        /// none takes the value 11 and has no button; it marks that no tab is current.
        /// </summary>
        none,
    }

    [Header("buttons")]
    public GameObject[] buttons;

    [Header("selects")]
    public UISprite[] selects;

    /// <summary>
    /// Static, so a new menu starts from the last tab chosen until OnEnable resets it.
    /// </summary>
    public static MenuType current = MenuType.none;
    public static UISprite iconSelect;

    public void OnDestroy()
    {
        // Clears the shared highlight so a later menu does not hold a destroyed sprite.
        iconSelect = null;
    }

    void Awake()
    {
        foreach (var btn in buttons)
        {
            if (btn != null)
            {
                // Only non-null entries get the click handler, but their positions still decide
                // which tab they are.
                UIEventListener.Get(btn).onClick = OnClickButton;
            }
        }
    }

    void OnEnable()
    {
        // All highlights are hidden first, so at most one shows.
        foreach (var item in selects)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }

        MenuType menutype = SceneTypeToMenuType(SystemLoader.targetScenario);
        if (menutype != MenuType.none)
        {
            current = menutype;
            // The enum value doubles as the index into selects, so selects needs an entry for
            // every tab that can be mapped.
            iconSelect = selects[(int)menutype];
            if (iconSelect != null)
            {
                iconSelect.gameObject.SetActive(true);
            }
        }
        else
        {
            // Screens that map to none, such as the shop, leave every highlight hidden.
            current = MenuType.none;
        }
    }

    /// <summary>
    /// Maps a screen to the tab that owns it. Screens without a tab give none, which leaves no
    /// tab current.
    /// </summary>
    public MenuType SceneTypeToMenuType(EScenario type)
    {
        // Any scenario without a case, such as activityMain, also falls through to none.
        var menu = MenuType.none;
        switch (type)
        {
            case EScenario.none:
                break;
            case EScenario.achievement:
                menu = MenuType.achievement;
                break;
            case EScenario.main:
                menu = MenuType.home;
                break;
            case EScenario.battleMode:
                break;
            case EScenario.task:
            case EScenario.taskDetail:
                menu = MenuType.task;
                break;
            case EScenario.boxInfoOpen:
            case EScenario.boxDetail:
            case EScenario.boxGetReward:
                menu = MenuType.rewards;
                break;
            case EScenario.playerbag:
                break;
            case EScenario.pvp_room:
                break;
            case EScenario.tankUpgrade:
                break;
            case EScenario.pvp_mode_select:
                break;
            case EScenario.rank:
                menu = MenuType.rank;
                break;
            case EScenario.rankMain:
                menu = MenuType.rank;
                break;
            // Only the seven-day activity maps here; the activity tab itself opens activityMain,
            // which maps to none.
            case EScenario.activitySevenDay:
                menu = MenuType.activity;
                break;
            case EScenario.shop:
                break;
            case EScenario.common:
                break;
            case EScenario.tankShowRoom:
                break;
            case EScenario.tankResearch:
                menu = MenuType.tech;
                break;
            case EScenario.tankCoating:
                break;
            case EScenario.tankSell:
                break;
            case EScenario.tankDecoration:
                break;
            case EScenario.battleResult:
                break;
            case EScenario.matching:
                break;
            case EScenario.chat:
                menu = MenuType.friend;
                break;
            case EScenario.player_change_res:
                break;
            case EScenario.battle_item_setting:
                break;
            case EScenario.buyParking:
                break;
            case EScenario.mail:
                break;
            // The crew screens, which the member tab opens, map to none, so reopening the menu
            // there highlights no tab.
            case EScenario.crewProficiency:
            case EScenario.crewSkill:
            case EScenario.crewSkillSpeedup:
                break;
            case EScenario.battleHistroy:
                break;
            case EScenario.tankEquipSettings:
                break;
            case EScenario.clans:
            case EScenario.clansDetail:
            case EScenario.clansSettings:
                menu = MenuType.clans;
                break;
        }
        return menu;
    }

    void OnClickButton(GameObject go)
    {
        // Handlers are attached only to entries of buttons, so the index is found; with duplicate
        // entries IndexOf returns the first.
        int index = System.Array.IndexOf(buttons, go);
        MenuType btnType = (MenuType)index;
        // Clicking the tab that is already current does nothing, so its screen is not reloaded.
        if (current != btnType)
        {
            // Unity's bool check is false for a destroyed sprite as well as for null.
            if (iconSelect)
            {
                iconSelect.gameObject.SetActive(false);
            }
            iconSelect = selects[(int)btnType];
            if (iconSelect != null)
            {
                iconSelect.gameObject.SetActive(true);
            }
            current = btnType;
            switch (current)
            {
                case MenuType.home:
                    SystemLoader.LoadScenerio(EScenario.main);
                    break;
                case MenuType.friend:
                    SystemLoader.LoadScenerio(EScenario.chat);
                    break;
                // The upgrade tab becomes current and highlighted but opens nothing.
                case MenuType.upgrade:
                    break;
                case MenuType.task:
                    SystemLoader.LoadScenerio(EScenario.task);
                    break;
                case MenuType.achievement:
                    // The achievement tab shows the player's own character info, passing the user
                    // id, name and clan id.
                    Common.ShowCharactorInfoUI(SysEnv.userID, DataWrapper.Player.instance.name, DataProxy.Get<ClansInfoModel>().baseInfo.clanID);
                    break;
                case MenuType.activity:
                    SystemLoader.LoadScenerio(EScenario.activityMain);
                    break;
                // Clears the clan red point, then opens the clan details when the player is in a
                // clan and the clan list otherwise.
                case MenuType.clans:
                    RedPointManager.Trigger(RedPointModule.clan_detail, false);
                    if (DataProxy.Get<ClansInfoModel>().exsit)
                    {
                        SystemLoader.LoadScenerio(EScenario.clansDetail);
                    }
                    else
                    {
                        SystemLoader.LoadScenerio(EScenario.clans);
                    }
                    break;
                case MenuType.rewards:
                    SystemLoader.LoadScenerio(EScenario.boxInfoOpen);
                    break;
                case MenuType.tech:
                    Common.JumpUI(EScenario.tankResearch, null);
                    break;
                case MenuType.rank:
                    SystemLoader.LoadScenerio(EScenario.rank);
                    break;
                case MenuType.member:
                    // Same rule as the main screen's crew button: exactly full proficiency opens
                    // skills, and anything less opens training.
                    var percent = CrewManager.GetCrew(DataWrapper.Player.instance.currentSelectedTank.id).GetProficencyPercent();
                    if (percent == 1f)
                    {
                        SystemLoader.LoadScenerio(EScenario.crewSkill);
                    }
                    else
                    {
                        SystemLoader.LoadScenerio(EScenario.crewProficiency);
                    }
                    break;
            }
        }
    }
}
