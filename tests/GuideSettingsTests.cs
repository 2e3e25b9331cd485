using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The battle settings from the lobby, in two runs of the game: the second reads back what the first saved;
/// the language page switches the captions.
/// </summary>
public class SettingsTests
{
    // A switch shows its child "select" while it is on.
    static readonly Regex AimLockOn = new Regex("aimLock\n +select");

    // The lobby with its first pop-up closed (the next waits while another screen shows), then the settings.
    static string OpenSettings(Session player)
    {
        player.ToLobby();
        player.WaitFor("    UIActivitySevenDays");
        player.Do("click UI Root/UIPlayerBasicProp/backBtn");
        player.WaitFor(screen => screen.Contains("settingBtn") && !screen.Contains("UIActivitySevenDays"));
        player.Do("click UI Root/UIPlayerBasicProp/settingBtn");
        return player.WaitFor("    UIBattleSetting");
    }

    [Fact]
    public void A_switch_turned_off_is_saved_on_leaving_and_read_back_after_a_restart()
    {
        string saved;
        using (Session player = new Session())
        {
            Assert.Matches(AimLockOn, OpenSettings(player));
            player.Do("click UI Root/UIBattleSetting/controlPage/aimLock");
            player.WaitFor(screen => screen.Contains("aimLock") && !AimLockOn.IsMatch(screen));
            player.Do("click UI Root/UIPlayerBasicProp/backBtn");
            player.WaitFor(screen => screen.Contains("lb_tankName: \"") && !screen.Contains("UIBattleSetting"));
            saved = Regex.Match(File.ReadAllText(Path.Combine(player.DataPath, "prefs.dat")), "gameSettingDataKeyTo\t.*\n").Value;
        }
        Assert.Contains("\"aimLock\":0", saved);
        using (Session restarted = new Session(savedPrefs: saved))
        {
            string settings = OpenSettings(restarted);
            Assert.Contains("aimLock", settings);
            Assert.DoesNotMatch(AimLockOn, settings);
        }
    }

    [Fact]
    public void The_language_page_changes_the_captions_at_once_and_arabic_reads_right_to_left()
    {
        using (Session player = new Session())
        {
            Assert.Contains("shopBtn\n        Label: \"商城\"", OpenSettings(player));
            player.Do("click UI Root/UIBattleSetting/tabs/language");
            player.Do("click UI Root/UIBattleSetting/languagePage/russian");
            player.WaitFor("shopBtn\n        Label: \"Магазин\"");
            // Arabic (region 1) in the visual order of a left-to-right renderer.
            player.Do("click UI Root/UIBattleSetting/languagePage/arabic");
            player.WaitFor("shopBtn\n        Label: \"" + new string("المتجر".Reverse().ToArray()) + "\"");
        }
    }
}

/// <summary>
/// The GM console in the settled lobby, one login for both tests.
/// </summary>
public class GmTests : IClassFixture<Lobby>
{
    readonly Session game;

    public GmTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    [Fact]
    public void A_guide_command_sets_the_guides_step_and_sends_the_mask()
    {
        int mark = game.Mark();
        game.Do("type UI Root/UIMain/GM/input guide 3");
        game.Do("click UI Root/UIMain/GM/send");
        // Tom's mask from the login (every step and trigger done) with the step in its low byte.
        game.WaitForRequest(mark, "PlayerGuideReq", "{\"guide\":" + (0x7FFFFF00 | 3) + "}");
        Assert.DoesNotContain("GMMessageReq", game.ServerLogSince(mark));
    }

    [Fact]
    public void A_command_the_console_does_not_know_goes_to_the_server_as_typed()
    {
        int mark = game.Mark();
        game.Do("type UI Root/UIMain/GM/input addgold=500");
        game.Do("click UI Root/UIMain/GM/send");
        game.WaitForRequest(mark, "GMMessageReq", "{\"type\":1,\"cmd\":\"addgold=500\"}");
        game.WaitFor("goldLabel: \"1700\"");
    }
}

/// <summary>
/// The guide of the example's new player, Sam on the fourth server (guide 0): the two guided battles, their
/// steps, and the lobby's guide mask after them; a saved battleGuideFinished skips the battles.
/// </summary>
public class GuideTests
{
    const string Light = "battle {\"type\":\"BattleLightTankRsp\",\"fields\":{\"lightUid\":30003}}";
    const string Hit = "battle {\"type\":\"BattleAttackRsp\",\"fields\":{\"attackerID\":10006,\"targetID\":30003,\"bulletType\":1,"
        + "\"Hp\":20000,\"damage\":32000,\"y\":100,\"z\":200}}";
    const string Finish = "battle {\"type\":\"BattleFinishedStateRsp\",\"fields\":{\"winGroup\":0,\"winType\":1}}";

    static int Login(Session player)
    {
        player.WaitFor("serverName: \"Rookie server\"");
        player.Do("click UI Root/UIIPServer/tab_ref/UIIPServerData#4");
        player.WaitFor("m_labelServerName: \"Rookie server\"");
        int mark = player.Mark();
        player.Do("click UI Root/UIStart/onStart");
        return mark;
    }

    // The guided battle the guide asked for loads; its count-down and start; the guide's first hint.
    static string Start(Session player, int mark, int battleID, int aiCount, string hint)
    {
        player.WaitForRequest(mark, "CustomQuickBattleReq", "{\"battleType\":1,\"battleID\":" + battleID + ",\"AICount\":" + aiCount + "}");
        player.WaitForRequest(mark, "BattleOnLoadCompleteReq", "\"uid\":10006");
        player.ServerSays("battle {\"type\":\"BattleWaitStateRsp\",\"fields\":{\"remainTime\":3}}");
        player.ServerSays("battle {\"type\":\"BattleStartStateRsp\",\"fields\":{}}");
        return player.WaitFor("hint: \"" + hint + "\"");
    }

    // Fires until the gun has reloaded and the next hint shows.
    static void FireUntil(Session player, string hint)
    {
        player.WaitFor(screen =>
        {
            if (screen.Contains("hint: \"" + hint + "\""))
                return true;
            player.Do("press UI Root/UIBattleNew/fire/fireStick");
            player.Do("release");
            return false;
        });
    }

    [Fact]
    public void A_new_player_is_led_through_two_guided_battles_then_the_lobby_points_at_the_battle_button()
    {
        using (Session player = new Session())
        {
            int mark = Login(player);
            Start(player, mark, 7, 1, "请滑动屏幕移动炮塔");
            player.Do("drag BattleCamera 300 0");
            player.Do("release");
            player.WaitFor("hint: \"请拖动左边的按钮控制坦克的移动\"");
            player.Do("drag UI Root/UIBattleNew/move/moveStick 0 100");
            player.WaitFor("hint: \"请移动到目标位置\"");
            // At the mark the move stick's group goes while the team-mate scouts, the rest of the HUD stays.
            string scouting = player.WaitFor("hint: \"你的队友正在侦查敌人\"");
            player.Do("release");
            Assert.Contains("fireStick", scouting);
            Assert.DoesNotContain("moveStick", scouting);
            player.ServerSays(Light);
            player.WaitFor("hint: \"发现敌方战车!,请移动炮塔瞄准\"");
            FireUntil(player, "敌方战车离我们较远,请开镜进行精准射击");
            player.Do("click UI Root/UIBattleNew/Go_BtnSnipe");
            player.WaitFor("hint: \"射击!\"");
            FireUntil(player, "消灭敌人");
            player.ServerSays(Hit);
            player.WaitFor("hint: \"我们被发现了,消灭运动中的敌人\"");

            mark = player.Mark();
            player.ServerSays(Finish);
            Start(player, mark, 2, 2, "请移动到指定位置");
            mark = player.Mark();
            player.ServerSays(Finish);
            player.WaitForRequest(mark, "PlayerGuideReq", "{\"guide\":1}");

            player.WaitFor("hint: \"点击开始战斗\"");
            mark = player.Mark();
            player.Do("click UI Root/UIPlayerBasicProp/battleBtn");
            // Trigger guide 0 done (bit 8) beside the finished battle guide (step 1).
            player.WaitForRequest(mark, "PlayerGuideReq", "{\"guide\":257}");
            player.WaitFor(screen => screen.Contains("    UIBattleMode") && !screen.Contains("UIGuideMask"));
        }
    }

    [Fact]
    public void A_saved_finished_battle_guide_skips_the_guided_battles()
    {
        using (Session player = new Session(savedPrefs: "battleGuideFinished\t1\n"))
        {
            int mark = Login(player);
            player.WaitFor("hint: \"点击开始战斗\"");
            Assert.DoesNotContain("CustomQuickBattleReq", player.ServerLogSince(mark));
            mark = player.Mark();
            player.Do("click UI Root/UIPlayerBasicProp/battleBtn");
            player.WaitForRequest(mark, "PlayerGuideReq", "{\"guide\":256}");
        }
    }
}
