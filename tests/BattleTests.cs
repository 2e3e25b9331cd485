/*
 * Each test drives one running game through the Session taken from the Lobby fixture. ServerSays
 * feeds it a server message and Do feeds it a player action. WaitFor blocks until a screen matches
 * and returns that screen, and a Mark taken before an action lets WaitForRequest look for the
 * request that action causes. xUnit gives every test of this class the same Lobby instance, so all
 * tests share one game and each must end in the lobby, whatever order they run in. Load, Start and
 * BackToLobby are the shared stages and are called in that order.
 */
using System;
using Xunit;

/// <summary>
/// The battle, as a player runs it from the lobby: the gate's RoomConnBattleInfoRsp connects the game to the battle
/// server, which answers from the example input (battlefield 1 with Tom, the remote Jerry and the AI tank Bot); the
/// battle's events are what a person types on the servers' input. Each test starts in the settled lobby, fights one
/// battle and returns to the lobby.
/// </summary>
public class BattleTests : IClassFixture<Lobby>
{
    /// <summary>
    /// The instanceID 5 given here is the one the fire request and the leave message below expect.
    /// </summary>
    const string ToBattle = "gate {\"type\":\"RoomConnBattleInfoRsp\",\"fields\":{\"ip\":\"127.0.0.1:20001\",\"instanceID\":5}}";
    const string Finish = "battle {\"type\":\"BattleFinishedStateRsp\",\"fields\":{\"winGroup\":0,\"winType\":1}}";

    readonly Session game;

    public BattleTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    // From the lobby through the loading screen (checked by the caller when it wants) to the running battle.
    string Load()
    {
        // The mark is taken before the gate message, so the load report is matched only among
        // requests that follow it.
        int mark = game.Mark();
        game.ServerSays(ToBattle);
        game.WaitForRequest(mark, "BattleOnLoadCompleteReq", "\"uid\":10001");
        // Returns the loading screen; only the first test inspects it.
        return game.WaitFor("    BattleLoading");
    }

    string Start()
    {
        game.ServerSays("battle {\"type\":\"BattleWaitStateRsp\",\"fields\":{\"remainTime\":3}}");
        // Waits for the countdown to show and the loading screen to go before the start message is
        // sent.
        game.WaitFor(screen => screen.Contains("countDown: \"") && !screen.Contains("    BattleLoading"));
        game.ServerSays("battle {\"type\":\"BattleStartStateRsp\",\"fields\":{}}");
        // The clock reading 09: marks the running battle, and the screen returned here carries the
        // full hit points that the first test checks.
        return game.WaitFor("Label_Time: \"09:");
    }

    void BackToLobby()
    {
        game.ServerSays(Finish);
        // Both conditions must hold: UIMain is listed and the battle UI is gone.
        game.WaitFor(screen => screen.Contains("    UIMain\n") && !screen.Contains("UIBattleNew"));
    }

    /// <summary>
    /// Hp is the target's hit points after the hit, and the tests expect a hundredth of it on
    /// screen: Hp 40000 shows as 400/520, and Hp 10000 as 100/520.
    /// </summary>
    static string Attack(int hp)
    {
        return "battle {\"type\":\"BattleAttackRsp\",\"fields\":{\"attackerID\":20001,\"targetID\":10001,\"bulletType\":1,"
            + "\"Hp\":" + hp + ",\"damage\":12000,\"shootType\":0,\"x\":0,\"y\":100,\"z\":200}}";
    }

    /// <summary>
    /// The dead uid 10001 is the uid in the load report, and the killer 20001 is the attacker in
    /// Attack and Jerry in Result.
    /// </summary>
    const string Death = "battle {\"type\":\"BattlePlayerDeadRsp\",\"fields\":{\"deadUid\":10001,\"killUid\":20001,\"type\":0}}";

    /// <summary>
    /// Only the isQuit flag of the first player's entry changes between the two result tests.
    /// </summary>
    static string Result(bool quit)
    {
        return "gate {\"type\":\"BattleResultRsp\",\"fields\":{\"mapID\":1,\"instanceID\":5,\"time\":1767226200,\"lastTime\":300,"
            + "\"finishType\":1,\"winGroup\":0,\"battleType\":1,\"resultInfo\":["
            + "{\"group\":0,\"isQuit\":" + (quit ? "true" : "false") + ",\"userid\":10001,\"name\":\"Tom\",\"tankid\":51080,"
            + "\"destroyEnemyCount\":2,\"hurt\":840,\"exp\":820,\"coin\":15400,\"hurtinfo\":[],\"honor\":[]},"
            + "{\"group\":1,\"userid\":20001,\"name\":\"Jerry\",\"tankid\":51080,\"destroyerUID\":10001,\"exp\":310,\"hurtinfo\":[],\"honor\":[]}],"
            + "\"consumeInfo\":[],\"gains\":[{\"userid\":10001,\"baseExp\":640,\"baseCoin\":12000,\"exp\":820,\"coin\":15400,"
            + "\"gExp\":41,\"pilotExp\":820,\"repairCoin\":1800,\"realCoin\":13000}]}}";
    }

    [Fact]
    public void The_battle_loads_with_the_map_a_tip_and_the_players_and_reports_the_load()
    {
        string loading = Load();

        Assert.Contains("mapName: \"Frontier Town\"", loading);
        Assert.Contains("tips: \"", loading);
        // A tip label that exists but is empty fails here.
        Assert.DoesNotContain("tips: \"\"", loading);
        Assert.Contains("playerName: \"Tom\"", loading);
        Assert.Contains("playerName: \"Jerry\"", loading);
        Assert.Contains("playerName: \"Bot\"", loading);

        string battle = Start();
        Assert.Contains("Lab_HP: \"520/520\"", battle);
        BackToLobby();
    }

    [Fact]
    public void The_stick_drives_the_tank_a_drag_turns_the_turret_and_the_fire_button_fires()
    {
        Load();
        Start();

        int mark = game.Mark();
        // A drag of 100 on the stick's second axis must produce a position report with distance 3
        // and aiID 0, unlike the 30001 of the AI tank handed over in a later test.
        game.Do("drag UI Root/UIBattleNew/move/moveStick 0 100");
        game.WaitForRequest(mark, "BattlePositionSyncReq", "\"aiID\":0", "\"distance\":3");
        // Release ends the drag, so the stick is not held into the next step.
        game.Do("release");

        mark = game.Mark();
        // Dragging the battle camera sideways by 300 must turn the turret, seen as turretY 1 in a
        // later position report.
        game.Do("drag BattleCamera 300 0");
        game.Do("release");
        game.WaitForRequest(mark, "BattlePositionSyncReq", "\"aiID\":0", "\"turretY\":1");

        mark = game.Mark();
        game.Do("press UI Root/UIBattleNew/fire/fireStick");
        game.Do("release");
        game.WaitForRequest(mark, "PlayerFireReq", "\"aiID\":0", "\"instanceID\":5");
        // The AP counter must read 39 once the shot has been fired.
        game.WaitFor("currentBulletNum: \"AP:39\"");
        BackToLobby();
    }

    [Fact]
    public void A_hit_lowers_the_hit_points()
    {
        Load();
        Start();

        game.ServerSays(Attack(40000));
        game.WaitFor("Lab_HP: \"400/520\"");

        // More hits at once than there are dirt splashes: the extra hit shows none, and nothing fails.
        int printed = game.Output.Length;
        // The three hits are sent back to back, with no wait for the screen between them.
        game.ServerSays(Attack(30000));
        game.ServerSays(Attack(20000));
        game.ServerSays(Attack(10000));
        // Only the last hit's Hp counts here: 10000 shows as 100/520.
        game.WaitFor("Lab_HP: \"100/520\"");
        Assert.DoesNotContain("Exception", game.Output.Substring(printed));
        BackToLobby();
    }

    [Fact]
    public void A_death_shows_in_the_kill_feed_and_the_death_screen_and_hit_points_given_back_revive_the_tank()
    {
        Load();
        Start();

        game.ServerSays(Death);
        string dead = game.WaitFor("    UIBattleDead");
        Assert.Contains("spriteLeftlabel: \"Jerry(M4)\"", dead);
        Assert.Contains("spriteRightlabel: \"Tom(M4)\"", dead);
        Assert.Contains("killerName: \"Jerry\"", dead);
        Assert.Contains("Label_EnemySideKill: \"1\"", dead);

        // The revive comes after the dead tank is hidden (4 s), as the game's own does: the next dump follows the frames.
        game.Do("frames 150");
        game.WaitFor(screen => true);
        // Attribute key 9 set to 52000 must bring the tank back to a full 520/520, on the same
        // hundredth scale as Hp in Attack.
        game.ServerSays("battle {\"type\":\"BattleTankAttrChangeRsp\",\"fields\":{\"uid\":10001,\"attr\":[{\"key\":9,\"value\":52000}]}}");
        // The death screen must be gone as well, and the tank must then drive again.
        game.WaitFor(screen => screen.Contains("Lab_HP: \"520/520\"") && !screen.Contains("    UIBattleDead"));
        int mark = game.Mark();
        game.Do("drag UI Root/UIBattleNew/move/moveStick 0 100");
        game.WaitForRequest(mark, "BattlePositionSyncReq", "\"aiID\":0", "\"distance\":3");
        game.Do("release");
        BackToLobby();
    }

    [Fact]
    public void The_AI_tank_handed_to_this_client_drives_and_reports_its_position()
    {
        Load();
        Start();

        int mark = game.Mark();
        // Hands the AI tank 30001 to this client; its position reports must then carry aiID 30001.
        game.ServerSays("battle {\"type\":\"BattleTrustAIRsp\",\"fields\":{\"info\":[30001]}}");
        game.WaitForRequest(mark, "BattlePositionSyncReq", "\"aiID\":30001", "\"distance\":3");
        BackToLobby();
    }

    [Fact]
    public void After_the_battle_the_result_shows_the_win_the_coin_and_the_experience_and_the_history_lists_it()
    {
        Load();
        Start();
        // The gate sends the result after the battle has been left, so the lobby must be back
        // first.
        BackToLobby();

        game.ServerSays(Result(false));
        string result = game.WaitFor("    UIBattleResult");
        Assert.Contains("lblResult: \"胜利!\"", result);
        Assert.Contains("lblBattleMapInfo: \"Frontier Town\"", result);
        // 13000 is the realCoin in gains, not its coin of 15400 or its baseCoin of 12000.
        Assert.Contains("lblFinalCoin: \"13000\"", result);
        // 820 is the exp in both the first player's result entry and their gains.
        Assert.Contains("exp_final: \"820\"", result);

        game.Do("click UI Root/UIBattleResult/close");
        game.WaitFor(screen => screen.Contains("    UIMain\n") && !screen.Contains("UIBattleResult"));
        // The history is opened from the lobby's button, and it is closed with a back button under
        // UIPlayerBasicProp.
        game.Do("click UI Root/UIMain/battleHistroyBtn");
        string history = game.WaitFor("    UIBattleResultHistory");
        Assert.Contains("battleInf: \"Frontier Town 2026/01/01", history);
        Assert.Contains("coin: \"13000\"", history);
        game.Do("click UI Root/UIPlayerBasicProp/backBtn");
        game.WaitFor(screen => screen.Contains("    UIMain\n") && !screen.Contains("UIBattleResultHistory"));
    }

    [Fact]
    public void A_player_who_left_the_battle_gets_the_short_report_in_the_top_bar()
    {
        Load();
        Start();
        // A battle that no longer exists sends the game back to the lobby without the finish
        // message.
        game.ServerSays("battle {\"type\":\"BattleNotExistsRsp\",\"fields\":{\"instanceID\":5}}");
        game.WaitFor(screen => screen.Contains("    UIMain\n") && !screen.Contains("UIBattleNew"));

        // With isQuit true, the report is expected in the top bar: the win and exp show there, and
        // no result panel opens.
        game.ServerSays(Result(true));
        string lobby = game.WaitFor("7590178733634355205");
        Assert.Contains("win: \"胜利\"", lobby);
        Assert.Contains("exp: \"820\"", lobby);
        Assert.DoesNotContain("    UIBattleResult", lobby);
    }
}
