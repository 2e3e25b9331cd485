using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The login's leftovers as a player meets them with the example input: a server where the player has no role yet
/// (the name panel, the role's creation), a login retried after a time-out, the saved sign-in, and the language
/// saved by the settings screen.
/// </summary>
public class LoginLeftoverTests
{
    /// <summary>
    /// A name rolled from the RandomName1 and RandomName2 tables, as the name panel shows it.
    /// </summary>
    const string RolledName = "\\bname: \"(Iron|Steel|Swift|Red)(Wolf|Bear|Hawk|Fox)\"";

    static void PickTheServer(Session player, string name, int nth)
    {
        player.WaitFor("serverName: \"" + name + "\"");
        player.Do("click UI Root/UIIPServer/tab_ref/UIIPServerData#" + nth);
        player.WaitFor("m_labelServerName: \"" + name + "\"");
        player.Do("click UI Root/UIStart/onStart");
    }

    [Fact]
    public void A_player_without_a_role_names_one_after_an_empty_name_is_refused_and_reaches_the_lobby()
    {
        using (Session player = new Session())
        {
            int mark = player.Mark();
            PickTheServer(player, "New server", 2);
            string panel = player.WaitFor("m_inputNameFrame");
            Assert.Matches(RolledName, panel);
            // The gate's answer that opened it: no role (Const.MSG_CODE_PLAYER_NOT_EXISTS).
            Assert.Matches("sent MessageCodeRsp \\S+ \\{\"code\":2\\}", player.ServerLogSince(mark));

            // An emoji is all the name holds: nothing is left of it.
            player.Do("type UI Root/UIStart/m_inputNameFrame/name \U0001F600");
            player.Do("click UI Root/UIStart/m_inputNameFrame/onCreate");
            player.WaitFor("msg: \"昵称为空\"");
            player.Do("click UI Root/MessagePrompt/okCenter");
            // A name the gate refuses shows the Message table's text for its code (Const.MSG_CODE_NAME_EXISTS).
            player.ServerSays("gate {\"type\":\"MessageCodeRsp\",\"fields\":{\"code\":5}}");
            player.WaitFor("MessageWind: \"名称重复\"");
            player.Do("click UI Root/UIStart/m_inputNameFrame/onRandomName");
            Match name = Regex.Match(player.WaitFor(s => Regex.IsMatch(s, RolledName) && !s.Contains("MessagePrompt")), RolledName);
            player.Do("click UI Root/UIStart/m_inputNameFrame/onCreate");

            string request = player.WaitForRequest(mark, "CreateRoleReq");
            Assert.Contains("\"userid\":10002,\"name\":\"" + name.Groups[1].Value + name.Groups[2].Value + "\"", request);
            player.WaitFor("playerName: \"Ann\"");
        }
    }

    [Fact]
    public void A_login_retried_after_a_time_out_counts_the_nine_replies_once()
    {
        using (Session player = new Session())
        {
            PickTheServer(player, "Busy server", 3);
            player.WaitFor("msg: \"LOGIN_TIME_OUT\"", 40);
            player.Do("click UI Root/MessagePrompt/okCenter");
            player.Do("click UI Root/UIStart/onStart");
            player.WaitFor("playerName: \"Kim\"");

            // The ninth reply counted is the last one, the battle server's address, not the fifth counted twice.
            Assert.Contains("登陆完成，进入游戏9", player.Output);
            Assert.DoesNotContain("Loading the tasks9", player.Output);
        }
    }

    [Fact]
    public void Saved_credentials_with_capitals_and_spaces_send_the_hash_that_the_form_sends()
    {
        using (Session player = new Session(savedPrefs: "namepass\t Tom@Example.COM |Secret1 \n"))
        {
            player.WaitForRequest(0, "/api/auth1", "\"email\":\"tom@example.com\"",
                "\"passwd\":\"" + SolvoNexAuth.SHA1_Hash("tom@example.com:secret1") + "\"");
        }
    }

    [Fact]
    public void The_language_saved_by_the_settings_shows_its_texts_and_reads_its_tables()
    {
        // Russian (30): the texts of Localization/Localization, the tables of Localization/TableBin_30.
        using (Session player = new Session(savedPrefs: "Language\t30\n"))
        {
            player.ToLobby();
            player.WaitFor("lb_tankName: \"M4");
            player.WaitFor("battleLabel: \"В бой\"");
        }
    }
}
