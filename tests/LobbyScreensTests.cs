/*
 * Plays the lobby's side-menu and top-bar screens through the class's one shared session. Each
 * test reaches a screen with MenuTab or a lobby button, acts by clicks and typing, then checks the
 * screen's text dump and the requests logged since a mark. The dump shows one node per line,
 * indented by depth, with a quoted label after ': ' where there is one. The patterns here match
 * that layout exactly, spaces and newlines included. Where rows share a name, Row turns the label
 * a test wants into the '#n' path segment its click needs.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The screens run from the lobby's side menu and top bar, as a player runs them against the example input: daily
/// tasks and reward boxes, mail, news, activities, clans, rankings, friends and the server's notices. The tests
/// share one login; each one starts and ends in the lobby.
/// </summary>
public class LobbyScreensTests : IClassFixture<Lobby>
{
    readonly Session game;

    /// <summary>
    /// xUnit creates an instance for each test but passes the class's single Lobby, so every test
    /// shares one game and its state.
    /// </summary>
    public LobbyScreensTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    /// <summary>
    /// Opens a tab of the side menu (the menu button shows the menu when it is hidden).
    /// </summary>
    void MenuTab(string tab)
    {
        // A predicate that always holds makes WaitFor hand back the current screen without waiting
        // for any text. The menu counts as open when its menuUI line shows at the six-space depth.
        if (!game.WaitFor(s => true).Contains("      menuUI\n"))
            game.Do("click UI Root/UIPlayerBasicProp/menuBtn");
        game.Do("click UI Root/UIPlayerBasicProp/menuUI/" + tab);
    }

    /// <summary>
    /// The top bar's back button until the lobby shows.
    /// </summary>
    void BackToLobby()
    {
        // At most five back clicks, with the screen read afresh before each one. The loop stops
        // once UIMain shows, and a screen already in the lobby gets no click.
        for (int i = 0; i < 5 && !game.WaitFor(s => true).Contains("    UIMain\n"); i++)
            game.Do("click UI Root/UIPlayerBasicProp/backBtn");
        // The last read may come before the last click takes effect, so this wait is still needed.
        // After five clicks with no lobby, it times out instead of letting the test pass.
        game.WaitFor("    UIMain\n");
    }

    /// <summary>
    /// "name#n" of the row (a copy named name at one level) whose label shows text, as the dump lists the rows.
    /// </summary>
    static string Row(string screen, string name, string text)
    {
        // n counts the copies of name met so far, so the result names the nearest copy above the
        // first line holding text, counting from 1. For example, with two item(Clone) lines and
        // the text under the second, n goes 1 then 2, giving item(Clone)#2.
        int n = 0;
        foreach (string line in screen.Split('\n'))
        {
            // Regex.Escape keeps the parentheses in names such as item(Clone) literal. The line
            // must hold the name alone or followed by ': ', so longer names that start the same do
            // not count.
            if (Regex.IsMatch(line, "^\\s*" + Regex.Escape(name) + "(: |$)"))
                n++;
            // Text found before any copy of name yields name#0.
            if (line.Contains(text))
                return name + "#" + n;
        }
        // The whole screen goes into the message, so a failing test shows what was on display.
        throw new InvalidOperationException(text + " not shown:\n" + screen);
    }

    [Fact]
    public void Daily_tasks_list_the_players_tasks_and_a_tasks_go_button_asks_for_a_quick_match()
    {
        MenuTab("task");
        string tasks = game.WaitFor("taskName: \"Win battles\"");
        Assert.Contains("taskName: \"Destroy tanks\"", tasks);
        Assert.Contains("progressLabel: \"1/3\"", tasks);
        // A task outside the player's list must not appear.
        Assert.DoesNotContain("Heavy hitter", tasks);

        // The finished task's reward is claimed once, however quick the second tap, and the list shows it done.
        int claim = game.Mark();
        // The two clicks follow each other with no wait between them.
        game.Do("click UI Root/UITaskSummary/scroll/grid/" + Row(tasks, "item(Clone)", "\"Destroy tanks\"") + "/btnbg");
        game.Do("click UI Root/UITaskSummary/scroll/grid/" + Row(tasks, "item(Clone)", "\"Destroy tanks\"") + "/btnbg");
        game.WaitForRequest(claim, "DailyTaskListReq");
        tasks = game.WaitFor("btnLabel: \"已完成\"");
        // Exactly one DailyTaskListReq since the mark shows that the second click sent nothing.
        Assert.Single(Regex.Matches(game.ServerLogSince(claim), "DailyTaskListReq"));

        // The row is looked up again in the list read after the claim, since that screen replaced
        // the earlier one.
        game.Do("click UI Root/UITaskSummary/scroll/grid/" + Row(tasks, "item(Clone)", "\"Win battles\"") + "/btnbg");
        string detail = game.WaitFor("    UITaskDetail\n");
        Assert.Contains("tankName: \"M4\"", detail);
        int mark = game.Mark();
        // The detail lists the tank under its id, 51080, and picking it is what asks for the quick
        // match.
        game.Do("click UI Root/UITaskDetail/tanks/51080");
        game.WaitForRequest(mark, "QuickMatchReq");
        BackToLobby();
    }

    [Fact]
    public void Opening_a_reward_box_sends_its_slot_and_shows_what_it_gave()
    {
        MenuTab("rewards");
        string boxes = game.WaitFor("    UIOpenBox\n");
        Assert.Contains("lblSpendNum: \"150\"", boxes);
        int mark = game.Mark();
        game.Do("click UI Root/UIOpenBox/grid/box2/btnOpen");
        // The box in slot box2 goes out as type 2.
        game.WaitForRequest(mark, "ContainerOpenReq", "\"type\":2");
        string reward = game.WaitFor("lblCoinNum: \"12000\"");
        Assert.Contains("lblGoldNum: \"30\"", reward);
        game.Do("click UI Root/UIOpenBox/rewardRsp/btnExit");
        BackToLobby();
    }

    [Fact]
    public void Mail_lists_by_age_takes_an_attachment_once_takes_all_until_none_is_left_and_deletes_the_read_ones_and_the_news_panel_lists_the_rest()
    {
        game.Do("click UI Root/UIMain/btn_mail");
        string mail = game.WaitFor("title: \"Welcome, commander\"");
        // Ages from the server's clock at login (PlayerDetailInfoRsp.time).
        Assert.Matches("title: \"Welcome, commander\"\\s+time: \"今天\"", mail);
        Assert.Matches("title: \"Weekly rank reward\"\\s+time: \"2天前\"", mail);
        Assert.Matches("title: \"Maintenance notice\"\\s+time: \"1月前\"", mail);

        // The first item(Clone) in the list is the mail aged today, the one with the attachment.
        game.Do("click UI Root/UIMail/list/grid/item(Clone)");
        string read = game.WaitFor("mailContent: \"Your first supplies are attached.\"");
        Assert.Contains("Num: \"5000\"", read);
        int mark = game.Mark();
        game.Do("click UI Root/UIMail/detail/btn_pickOne");
        game.WaitForRequest(mark, "recv MailGetRewardReqRsp", "\"id\":1");
        game.WaitFor("Label: \"已领取\"");
        // The taken attachment's button does nothing more; take-all asks for the rest.
        mark = game.Mark();
        game.Do("click UI Root/UIMail/detail/btn_pickOne");
        game.Do("click UI Root/UIMail/btn_pickAll");
        // Only the take-all must go out after the mark, and it carries id 0, where the single pick
        // above sent id 1.
        Assert.Contains("\"id\":0", game.WaitForRequest(mark, "recv MailGetRewardReqRsp"));

        // Nothing left to take: a tip and no request; the next request is the delete.
        mark = game.Mark();
        game.Do("click UI Root/UIMail/btn_pickAll");
        game.WaitFor("MessageWind: \"没有可以领取的邮件\"");
        game.Do("click UI Root/UIMail/btn_delete");
        game.WaitFor("msg: \"确定删除所有已读邮件\"");
        game.Do("click UI Root/MessagePrompt/ok");
        // Any mail request counts here, so one sent by the empty take-all would be found first and
        // fail the check for MailDeleteReq.
        Assert.Contains("MailDeleteReq", game.WaitForRequest(mark, "recv Mail"));
        game.WaitFor(s => !s.Contains("Maintenance notice"));
        BackToLobby();

        game.Do("click UI Root/UIMain/newsBtn");
        string news = game.WaitFor("title: \"Welcome, commander\"");
        Assert.Contains("title: \"Weekly rank reward\"", news);
        // The news panel must follow the mailbox after the delete, still listing the kept mails
        // and not the removed notice.
        Assert.DoesNotContain("Maintenance notice", news);
        game.Do("click UI Root/UIMain/news/close");
    }

    [Fact]
    public void Activities_list_the_open_ones_take_a_reward_and_the_seven_day_board_takes_todays()
    {
        MenuTab("activity");
        string list = game.WaitFor("rewardDesc: \"Own a level 5 tank\"");
        Assert.Contains("name: \"Winter offensive\"", list);
        Assert.DoesNotContain("Last spring", list);
        // The pattern ties progress, description and claim button together in dump order, so a 5/5
        // on another activity would not pass.
        Assert.Matches("progressLabel: \"5/5\"\\s+rewardDesc: \"Win 5 battles\"\\s+button: \"领取\"", list);
        int mark = game.Mark();
        game.Do("click UI Root/UIActivityMain/right/scroll/rewards/reward/button");
        // The first reward button on the right sends activity reward id 11.
        game.WaitForRequest(mark, "ActiveRewardReq", "\"id\":11");
        game.WaitFor(s => Regex.IsMatch(s, "rewardDesc: \"Win 5 battles\"\\s+button: \"已领取\""));

        game.Do("click UI Root/UIActivityMain/sevendayActivity");
        string board = game.WaitFor("    UIActivitySevenDays\n");
        // From the day 2 line, the pattern steps over lines at the same ten-space depth, each a
        // name with an optional quoted label, until it reaches a stateGot line. Day 2 must be
        // taken already and day 3 available.
        Assert.Matches("day: \"2\"(\\n {10}\\w+(: \"[^\"]*\")?)*\\n {10}stateGot", board);
        Assert.Matches("day: \"3\"(\\n {10}\\w+(: \"[^\"]*\")?)*\\n {10}stateAvailable", board);
        mark = game.Mark();
        game.Do("click UI Root/UIActivitySevenDays/grid/3");
        game.WaitForRequest(mark, "ActiveSevenLoginReq", "\"day\":3");
        // The same pattern must then find day 3 taken.
        game.WaitFor(s => Regex.IsMatch(s, "day: \"3\"(\\n {10}\\w+(: \"[^\"]*\")?)*\\n {10}stateGot"));
        BackToLobby();
    }

    [Fact]
    public void Clans_are_listed_an_unknown_name_finds_none_and_a_found_clan_takes_an_application_and_shows_its_members()
    {
        MenuTab("clans");
        string list = game.WaitFor("clansName: \"Desert Foxes\"");
        Assert.Contains("clansName: \"Iron Wolves\"", list);

        int mark = game.Mark();
        game.Do("type UI Root/UIClans/searchName Nobody Here");
        game.Do("click UI Root/UIClans/searchBtn");
        game.WaitForRequest(mark, "ClansSearchReq", "\"name\":\"Nobody Here\"");
        // An empty result leaves no row with a bracketed short name, while the clans screen itself
        // stays.
        game.WaitFor(s => s.Contains("    UIClans\n") && !s.Contains("clansShortName: \"["));

        game.Do("type UI Root/UIClans/searchName Iron Wolves");
        game.Do("click UI Root/UIClans/searchBtn");
        list = game.WaitFor("clansName: \"Iron Wolves\"");
        Assert.DoesNotContain("Desert Foxes", list);
        mark = game.Mark();
        game.Do("click UI Root/UIClans/list/grid/item(Clone)/apply");
        // 901 is the found clan's id, and it goes with the application.
        game.WaitForRequest(mark, "ClansApplyJoinReqRsp", "\"id\":901");
        game.WaitFor("applyText: \"已经申请\"");

        game.Do("click UI Root/UIClans/list/grid/item(Clone)/bg");
        game.WaitFor("clansIntroduction: \"Wolves hunt in packs.\"");
        game.Do("click UI Root/UIClansDetail/tabs/members");
        string members = game.WaitFor("memberName: \"Howler\"");
        Assert.Matches("memberName: \"Greywolf\"\\s+positionName: \"军士长\"", members);
        BackToLobby();
    }

    [Fact]
    public void A_created_clan_opens_as_the_players_own_its_first_weekly_reward_is_taken_and_leaving_returns_to_the_lobby()
    {
        MenuTab("clans");
        game.WaitFor("    UIClans\n");
        int mark = game.Mark();
        game.Do("type UI Root/UIClans/clansName Steel Rain");
        game.Do("type UI Root/UIClans/clansShortName SR");
        game.Do("click UI Root/UIClans/createBtn");
        game.WaitForRequest(mark, "ClansCreateReq", "\"name\":\"Steel Rain\"", "\"shortName\":\"SR\"");
        string own = game.WaitFor("clansName1: \"Steel Rain\"");
        // The new clan shows progress of 150 out of 500 and offers a quit button.
        Assert.Contains("processLabel: \"150/500\"", own);
        Assert.Contains("quitBtn\n", own);

        game.Do("click UI Root/UIClansDetail/iconReward");
        // A tier's unused reward slots are hidden, not shown as a reward of 0.
        Assert.DoesNotContain("count: \"0\"", game.WaitFor("okLabel: \"领取\""));
        mark = game.Mark();
        game.Do("click UI Root/UIClansDetail/rewardPanel/grid/item(Clone)/ok");
        // The first tier's reward goes out as 0.
        game.WaitForRequest(mark, "ClansGetRewardReq", "\"reward\":0");
        game.WaitFor("okLabel: \"已领取\"");
        game.Do("click UI Root/UIClansDetail/closeReward");

        game.Do("click UI Root/UIClansDetail/quitBtn");
        game.WaitFor("msg: \"是否确认退出军团\"");
        mark = game.Mark();
        game.Do("click UI Root/MessagePrompt/ok");
        game.WaitForRequest(mark, "ClansQuitReq");
        // Quitting leads straight to UIMain, so no back clicks follow.
        game.WaitFor("    UIMain\n");
    }

    [Fact]
    public void The_achievement_tab_shows_the_players_own_records_and_a_clan_members_info_asks_for_and_shows_the_members()
    {
        // One mark covers both screens. The check below shows that opening the achievements sent
        // no record request, and the later wait finds the member's request after the same mark.
        int mark = game.Mark();
        MenuTab("achievement");
        string own = game.WaitFor("playerName: \"Tom\"\n      fightTimes: \"12\"");
        Assert.Contains("totalDamage: \"9800\"", own);
        Assert.DoesNotContain("PlayerRecordInfoReq", game.ServerLogSince(mark));

        MenuTab("clans");
        game.WaitFor("clansName: \"Iron Wolves\"");
        game.Do("click UI Root/UIClans/list/grid/item(Clone)/bg");
        game.WaitFor("    UIClansDetail\n");
        game.Do("click UI Root/UIClansDetail/tabs/members");
        string members = game.WaitFor("memberName: \"Greywolf\"");
        // Members share the item(Clone) row name, so Row picks out Greywolf's.
        game.Do("click UI Root/UIClansDetail/members/grid/" + Row(members, "item(Clone)", "\"Greywolf\""));
        // Greywolf goes as uid 20001, the same uid the friend request in the friends test sends.
        game.WaitForRequest(mark, "PlayerRecordInfoReq", "\"uid\":20001");
        // Greywolf's two tanks summed, the best experience of either, and the medal of the first.
        string member = game.WaitFor("playerName: \"Greywolf\"\n      fightTimes: \"40\"");
        Assert.Contains("totalDamage: \"37000\"", member);
        Assert.Contains("maxExp: \"1100\"", member);
        Assert.Matches("label: \"Sharpshooter\"\\s+num: \"x3\"", member);
        game.Do("click UI Root/UIAchievement/medals/medal(Clone)");
        game.WaitFor("desc: \"Hit with every shell of a battle.\"");
        game.Do("click UI Root/UIMedalDetail/close");
        BackToLobby();
    }

    [Fact]
    public void Rankings_show_each_board_the_players_place_the_weekly_rewards_and_the_clans()
    {
        int mark = game.Mark();
        MenuTab("rank");
        // Board type 0 is asked for with a limit of 9 rows.
        game.WaitForRequest(mark, "RankListReq", "\"type\":0", "\"limit\":9");
        // Clan members show a coloured short-name tag before the name. The player's own rank, 3,
        // shows in its own label.
        string board = game.WaitFor(s => s.Contains("playerName: \"[FFC600FF][IW][-]Greywolf\"") && s.Contains("selfRank: \"3\""));
        // The player's own row is marked by a self line after its score.
        Assert.Matches("playerName: \"Tom\"\\s+score: \"7\"\\s+self\n", board);

        // A tab chosen while another tab's board is still on its way gets its own board.
        mark = game.Mark();
        game.Do("click UI Root/UIRankWin/buttonGrid/1");
        // Tab 3 is clicked straight after tab 1, with no wait between them.
        game.Do("click UI Root/UIRankWin/buttonGrid/3");
        game.WaitForRequest(mark, "RankListReq", "\"type\":3");
        // Only type 3's board may show: 58 must be there and 1250 must not.
        game.WaitFor(s => s.Contains("score: \"58\"") && !s.Contains("score: \"1250\""));

        mark = game.Mark();
        game.Do("click UI Root/UIRankWin/buttonGrid/2");
        game.WaitForRequest(mark, "RankListReq", "\"type\":2");
        game.WaitFor(s => s.Contains("score: \"31\"") && s.Contains("selfRank: \"2\""));
        game.Do("click UI Root/UIRankWin/btn_ShowRewards");
        string rewards = game.WaitFor("rank: \"4-10\"");
        // Tiers are read in dump order, so the pattern fixes which counts sit next to the 2-3
        // tier.
        Assert.Matches("count: \"200\"\\s+reward\\(Clone\\)\\s+count: \"50000\"\\s+rank: \"2-3\"", rewards);

        mark = game.Mark();
        game.Do("click UI Root/UIRankWin/buttonGrid/4");
        game.WaitForRequest(mark, "ClansRankReq");
        string clans = game.WaitFor("clansName: \"Desert Foxes\"");
        // The clan row shows the short name in brackets, members against a cap of 30, and the
        // score.
        Assert.Matches("clansName: \"Iron Wolves\"\\s+clansShortName: \"\\[IW\\]\"\\s+memberCount: \"3/30\"\\s+score: \"640\"", clans);
        BackToLobby();
    }

    [Fact]
    public void Notices_pushed_by_the_server_roll_or_pop_up_as_their_table_rows_say_and_an_unknown_code_shows_its_number()
    {
        // Notices are pushed while the lobby shows, and this test never leaves it.
        game.WaitFor("    UIMain\n");
        game.ServerSays("gate {\"type\":\"AfficheRsp\",\"fields\":{\"name\":\"Greywolf\",\"msgID\":1,\"value\":51080}}");
        // msgID 1 fills the pushed name and the tank named by value 51080 into its text.
        game.WaitFor("MessageRollItem: \"Greywolf found a M4 in a reward box!\"");

        game.ServerSays("gate {\"type\":\"MessageCodeRsp\",\"fields\":{\"code\":1002}}");
        // Code 1002 shows in the little window and 1001 in the wind message, since each code's row
        // picks where it shows.
        game.WaitFor("MessageLittleWindow: \"The server will restart in 10 minutes.\"");
        game.ServerSays("gate {\"type\":\"MessageCodeRsp\",\"fields\":{\"code\":1001}}");
        game.WaitFor("MessageWind: \"Not enough gold.\"");
        game.ServerSays("gate {\"type\":\"MessageCodeRsp\",\"fields\":{\"code\":77}}");
        // Code 77 has no text of its own, so its number shows as it is.
        game.WaitFor("MessageWind: \"77\"");
    }

    [Fact]
    public void Friends_chat_with_a_friend_and_the_world_and_a_player_found_by_name_is_asked_to_be_a_friend()
    {
        MenuTab("friend");
        string chat = game.WaitFor("chatName: \"Anna\"");
        Assert.Contains("name: \"[FFC600FF][IW][-]Fang\"", chat);

        int mark = game.Mark();
        game.Do("type UI Root/UIFriendChat/input Ready for a battle?");
        game.Do("click UI Root/UIFriendChat/send");
        // The message goes to friendUid 10004, Anna, the friend the chat opened on.
        game.WaitForRequest(mark, "ChatFriendReq", "\"friendUid\":10004", "\"content\":\"Ready for a battle?\"");
        game.WaitFor("Anna: Sure, invite me!");

        mark = game.Mark();
        // The world tab is chosen before typing, so the next message goes out as ChatWorldReq.
        game.Do("click UI Root/UIFriendChat/world");
        game.Do("type UI Root/UIFriendChat/input Anyone up for a 5v5?");
        game.Do("click UI Root/UIFriendChat/send");
        game.WaitForRequest(mark, "ChatWorldReq", "\"content\":\"Anyone up for a 5v5?\"");
        game.WaitFor("Greywolf: Count me in.");

        mark = game.Mark();
        game.Do("type UI Root/UIFriendChat/searchName Greywolf");
        game.Do("click UI Root/UIFriendChat/search");
        game.WaitForRequest(mark, "FriendsSearchByNameReq", "\"name\":\"Greywolf\"");
        string found = game.WaitFor("name: \"[FFC600FF][IW][-]Greywolf\"");
        // Search results reuse friendItem(Clone) rows, so Row picks out Greywolf's.
        game.Do("click UI Root/UIFriendChat/friends/grid/" + Row(found, "friendItem(Clone)", "Greywolf"));
        game.WaitFor("chatName: \"Greywolf\"");
        mark = game.Mark();
        game.Do("click UI Root/UIFriendChat/addFriend");
        game.WaitForRequest(mark, "FriendsApplyAddReq", "\"uid\":20001");
        BackToLobby();
    }
}
