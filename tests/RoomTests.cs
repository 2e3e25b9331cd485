using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// The rooms from the lobby's battle button: the mode window, the rooms, the matching screen and the hand-on to the
/// battle, with the branches the rooms rest on. One login for all; each test leaves the room for the lobby, but
/// the job's own test ends in the battle, so the tests run in the order written and it comes last.
/// </summary>
[TestCaseOrderer("DeclarationOrder", "Tests")]
public class RoomTests : IClassFixture<Lobby>
{
    // The server reports the tank with shells loaded: damageRate 30 is a tank 30 % damaged, 0 one undamaged (as the
    // example's).
    static string TankUpdate(int damageRate)
    {
        return "gate {\"type\":\"TankInfoUpdateRsp\",\"fields\":{\"tank\":{\"id\":51080,\"BodyID\":51080,\"GunID\":51080,"
            + "\"TurretID\":51080,\"RadioID\":51080,\"EngineID\":51080,\"TrackID\":51080,\"DamageRate\":" + damageRate
            + ",\"State\":0,\"bullet\":[40]}}}";
    }

    readonly Session game;

    public RoomTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    string ToRoom(string mode)
    {
        game.Do("click UI Root/UIPlayerBasicProp/battleBtn");
        game.WaitFor("    UIBattleMode");
        game.Do("click UI Root/UIBattleMode/" + mode);
        // The room's own state, not what the kept panel showed of the last room.
        return game.WaitFor("      readyIcon");
    }

    void Ready()
    {
        game.Do("click UI Root/PVP_MainPanel/btn_ready");
        game.WaitFor("cancleReadyIcon");
    }

    string ToMatching()
    {
        ToRoom("match");
        Ready();
        int mark = game.Mark();
        game.Do("click UI Root/PVP_MainPanel/btn_start");
        game.WaitForRequest(mark, "RoomStartReq", "\"roomid\":101");
        return game.WaitFor("typeInfo: \"轻型坦克 x1  主战坦克 x2\"");
    }

    void LeaveRoom()
    {
        game.Do("click UI Root/PVP_MainPanel/btn_quit");
        game.WaitFor("msg: \"是否解散房间？\"");
        game.Do("click UI Root/MessagePrompt/ok");
        game.WaitFor(screen => screen.Contains("battleLabel: \"开始战斗\"") && screen.Contains("    UIMain"));
    }

    [Fact]
    public void A_damaged_tank_is_refused_at_the_start_and_the_player_sent_to_the_lobby()
    {
        ToRoom("practice");
        // The tank update goes first on the gate's connection, so the ready reply shows after it has come.
        game.ServerSays(TankUpdate(30));
        Ready();
        game.Do("click UI Root/PVP_MainPanel/btn_start");

        game.WaitFor("\"坦克损坏，请换一辆坦克\"");
        Assert.Contains("battleLabel: \"返回房间\"", game.WaitFor("    UIMain"));

        game.Do("click UI Root/UIPlayerBasicProp/battleBtn");
        game.WaitFor("btn_quit");
        // The repair is over: the tests that follow start with the example's undamaged tank.
        game.ServerSays(TankUpdate(0));
        LeaveRoom();
    }

    [Fact]
    public void The_host_kicks_a_player_out_of_the_seat_and_leaving_ends_in_the_lobby()
    {
        string room = ToRoom("practice");
        Assert.Contains("playerName: \"Jerry\"", room);

        int mark = game.Mark();
        game.Do("click UI Root/PVP_MainPanel/mapCustom/seat1/kick");
        game.WaitForRequest(mark, "RoomRemovePlayerReq", "\"playerid\":20001");
        room = game.WaitFor(screen => !screen.Contains("Jerry"));
        Assert.Contains("playerName: \"Tom\"", room);

        LeaveRoom();
        game.WaitForRequest(mark, "RoomRemovePlayerReq", "\"playerid\":10001");
    }

    [Fact]
    public void The_server_stopping_a_match_takes_the_player_back_to_the_room()
    {
        ToMatching();

        game.ServerSays("gate {\"type\":\"MatchingStopRsp\",\"fields\":{\"type\":1}}");
        string room = game.WaitFor(screen => screen.Contains("btn_quit") && !screen.Contains("UIMatching"));
        Assert.Contains("cancleReadyIcon", room);

        LeaveRoom();
    }

    [Fact]
    public void The_battle_button_leads_through_a_match_room_and_matching_to_the_battle()
    {
        string matching = ToMatching();
        Assert.Contains("LabelName: \"Tom\"", matching);
        Assert.Contains("LabelState: \"M4\"", matching);

        int mark = game.Mark();
        game.ServerSays("gate {\"type\":\"RoomConnBattleInfoRsp\",\"fields\":{\"ip\":\"127.0.0.1:20001\",\"instanceID\":5}}");
        game.WaitForRequest(mark, "BattleFieldInfoReq", "\"instanceID\":5");
        Assert.DoesNotContain("UIMatching", game.WaitFor("    BattleLoading"));
    }
}

/// <summary>
/// Runs a class's tests in the order they are written.
/// </summary>
public class DeclarationOrder : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
    {
        return testCases.OrderBy(t => ((IReflectionMethodInfo)t.TestMethod.Method).MethodInfo.MetadataToken);
    }
}
