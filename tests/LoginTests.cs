using System;
using System.Threading;
using Xunit;

/// <summary>
/// The program's start and its first job, as a player runs it: the game (start/) from its first
/// scene through the sign-in, the login server and the gate to the lobby, against the stand-in
/// servers. Each test runs the game as its own process, as the README starts it.
/// </summary>
public class LoginTests
{
    static void PickTheServer(Session player)
    {
        player.WaitFor("UIIPServerData");
        player.Do("click UI Root/UIIPServer/tab_ref/UIIPServerData");
        player.WaitFor("UIStart");
    }

    [Fact]
    public void The_player_reaches_the_lobby_with_the_gold_and_tank_the_server_gave()
    {
        using (Session player = new Session())
        {
            player.ToLobby();
            string lobby = player.WaitFor(screen => screen.Contains("lb_tankName: \"M4"));

            Assert.Contains("    UIMain\n", lobby);
            Assert.Contains("goldLabel: \"1200\"", lobby);
            Assert.Contains("coinLabel: \"35000\"", lobby);
        }
    }

    [Fact]
    public void A_refused_sign_in_shows_the_sign_in_servers_message_and_goes_no_further()
    {
        using (Session player = new Session(input => input.Replace(
            "\"POST /api/login_with_device\", \"send\": { \"status\": 200, \"json\": { \"id\": \"stand-in-player-1\" } }",
            "\"POST /api/login_with_device\", \"send\": { \"status\": 200, \"json\": { \"message\": \"wrong password\" } }")))
        {
            player.WaitFor(screen => screen.Contains("msg: \"wrong password\""));
            Thread.Sleep(1000);
            player.WaitFor(screen => !screen.Contains("UIIPServer"));
        }
    }

    [Fact]
    public void A_server_in_maintenance_does_not_let_the_player_in()
    {
        using (Session player = new Session(input => input.Replace("\"st\": 1", "\"st\": 4")))
        {
            PickTheServer(player);
            player.Do("click UI Root/UIStart/onStart");
            string screen = player.WaitFor(s => s.Contains("MessageLittleWindow: \"服务器维护中\""));
            Assert.DoesNotContain("SocketManager", screen);
        }
    }

    [Fact]
    public void A_login_reply_that_never_comes_ends_in_the_time_out_message()
    {
        using (Session player = new Session(input => input.Replace("\"on\": [\"gate:PlayerLoginReq\", \"gate:CreateRoleReq\"]", "\"on\": \"gate:CreateRoleReq\"")))
        {
            PickTheServer(player);
            player.Do("click UI Root/UIStart/onStart");
            string screen = player.WaitFor(s => s.Contains("msg: \"LOGIN_TIME_OUT\""), 40);
            Assert.DoesNotContain("UIMain", screen);
        }
    }
}
