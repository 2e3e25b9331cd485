/*
 * Drives the garage screens through the class's one shared session. Each test clicks UI paths,
 * then waits for screen text holding given labels, or for a server request carrying given JSON
 * fragments, and asserts on what it read. The same session serves every test, so tanks chosen,
 * modules fitted and items bought stay in place for the next test. Each test therefore ends either
 * through BackToLobby or by clicking tank 51080 back into the battle slot. Each request is checked
 * against a mark taken just before the action meant to send it, and priced actions pass through
 * ConfirmPrompt first.
 */
using System;
using Xunit;

/// <summary>
/// The garage and the side menu, as a player runs them from the settled lobby of one
/// shared login: each test starts from the lobby by clicks, reads the labels and the request the
/// servers got, and goes back to the lobby with the M4 as the battle tank.
/// </summary>
public class GarageTests : IClassFixture<Lobby>
{
    readonly Session game;

    /// <summary>
    /// xUnit builds a new instance for each test but hands it the class's single Lobby, so the
    /// constructor starts no game of its own.
    /// </summary>
    public GarageTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    /// <summary>
    /// One back click is expected to reach the lobby from the screens the callers leave open. The
    /// newlines and the four-space indent make the wait match only the UIMain line itself, not
    /// UIMainSelectTank or UIMainTankUpgrades.
    /// </summary>
    void BackToLobby()
    {
        game.Do("click UI Root/UIPlayerBasicProp/backBtn");
        game.WaitFor("\n    UIMain\n");
    }

    /// <summary>
    /// The prompt's text must carry this exact price right after its fixed opening, so a prompt for
    /// another amount makes the wait time out instead of being confirmed. Callers take their mark
    /// before calling, because the request is expected only after ok.
    /// </summary>
    void ConfirmPrompt(string price)
    {
        game.WaitFor("msg: \"确定花费" + price);
        game.Do("click UI Root/MessagePrompt/ok");
    }

    [Fact]
    public void A_garage_tank_chosen_becomes_the_battle_tank_with_its_own_stats()
    {
        // The mark is taken before the click, so the ChangeBattleTankReq found is the one this
        // click sends.
        int mark = game.Mark();
        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51090");
        game.WaitForRequest(mark, "ChangeBattleTankReq", "\"id\":51090");
        // WaitFor hands back the matching screen, so the level and experience below are read from
        // the same screen that named the tank.
        string garage = game.WaitFor("lb_tankName: \"M4A3E8(US)\"");

        Assert.Contains("lb_tankLv: \"Ⅵ\"", garage);
        Assert.Contains("lb_cur_exp: \"150\"", garage);

        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51080");
        game.WaitFor("lb_tankName: \"M4(US)\"");
    }

    [Fact]
    public void Each_side_menu_tab_opens_its_screen()
    {
        // Each row pairs the menu entry clicked with the screen name that must appear. The last
        // row, home, brings the loop back to UIMain.
        string[,] tabs =
        {
            { "friend", "UIFriendChat" }, { "task", "UITaskSummary" }, { "achievement", "UIAchievement" },
            { "activity", "UIActivityMain" }, { "clans", "UIClans" }, { "rewards", "UIOpenBox" }, { "tech", "TankResearch" },
            { "rank", "UIRankWin" }, { "member", "UICrewProficiency" }, { "home", "UIMain" },
        };
        for (int i = 0; i < tabs.GetLength(0); i++)
        {
            // Outside the lobby the menu may be folded away: the menu button opens it.
            if (!game.WaitFor("\n    UIPlayerBasicProp\n").Contains("\n      menuUI\n"))
            {
                game.Do("click UI Root/UIPlayerBasicProp/menuBtn");
            }
            game.Do("click UI Root/UIPlayerBasicProp/menuUI/" + tabs[i, 0]);
            game.WaitFor("\n    " + tabs[i, 1] + "\n");
        }

        // A screen without a tab (the shop) leaves no tab current, so the home tab still goes home.
        game.Do("click UI Root/UIPlayerBasicProp/shopBtn");
        if (!game.WaitFor("\n    UIShop\n").Contains("\n      menuUI\n"))
        {
            game.Do("click UI Root/UIPlayerBasicProp/menuBtn");
        }
        game.Do("click UI Root/UIPlayerBasicProp/menuUI/home");
        game.WaitFor("\n    UIMain\n");
    }

    [Fact]
    public void The_next_tank_is_researched_and_then_bought_from_its_garage_slot()
    {
        game.Do("click UI Root/UIMain/UIMainTankUpgrades/tankGrid/3");
        game.WaitFor(screen => screen.Contains("\n    TankResearch\n") && screen.Contains("tankName: \"T20\""));
        game.Do("click UI Root/TankEquipDevSell/equipView/detail/button");
        // Before research, the action button shows the research price of 1500.
        game.WaitFor(screen => screen.Contains("cost: \"1500\"") && screen.Contains("label: \"研发\""));

        // Research goes out with no prompt, so the mark sits right before the action click, and
        // the request must carry type 1 for tank 51100.
        int mark = game.Mark();
        game.Do("click UI Root/TankEquipDevSell/devSellPage/action");
        game.WaitForRequest(mark, "TankUnlockReq", "\"type\":1", "\"tankID\":51100");
        game.WaitFor(screen => screen.Contains("cost: \"20000\"") && screen.Contains("label: \"购买\""));

        game.Do("click UI Root/TankEquipDevSell/devSellPage/action");
        // The mark comes after the buy click and before ok, so the request must be sent by
        // confirming, not by the click that raised the prompt.
        mark = game.Mark();
        ConfirmPrompt("20000");
        // Type 2 is the buy, against type 1 for the research of the same tank.
        game.WaitForRequest(mark, "TankUnlockReq", "\"type\":2", "\"tankID\":51100");
        game.WaitFor("\n      equipView\n");

        game.Do("click UI Root/TankEquipDevSell/close");
        BackToLobby();
        game.WaitFor(screen => screen.Contains("tankName: \"T20\"") && screen.Contains("owned: \"已拥有\""));
    }

    [Fact]
    public void An_owned_module_is_fitted_and_an_unowned_one_researched_from_the_garage_slots()
    {
        game.Do("click UI Root/UIMain/UIMainTankUpgrades/grid/gun");
        game.Do("click UI Root/TankEquipDevSell/equipView/gun");
        // Per the test's name this gun is already owned, so its button fits it with no price or
        // prompt.
        game.WaitFor("tankEquipName: \"主炮  76 mm M1\"");
        int mark = game.Mark();
        game.Do("click UI Root/TankEquipDevSell/equipView/detail/button");
        // Position 0 is the gun slot of tank 51080.
        game.WaitForRequest(mark, "TankComponentEquipReq", "\"tankid\":51080", "\"pos\":0", "\"id\":51081");
        // The panel shows the gun fitted; the garage's gun slot is refitted to the chain's last gun.
        game.WaitFor(screen => screen.Contains("hasEquip\n") && screen.Contains("progressLabel: \"2/2\""));

        game.Do("click UI Root/TankEquipDevSell/close");
        // The test waits for the panel to close, so the next click lands on the lobby's tank grid
        // rather than the panel.
        game.WaitFor(screen => !screen.Contains("\n    TankEquipDevSell\n"));

        // The M4A3E8's second tracks: 1000 experience of its 150 and the 1500 global, and 4000 coins.
        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51090");
        game.WaitFor("lb_tankName: \"M4A3E8(US)\"");
        game.Do("click UI Root/UIMain/UIMainTankUpgrades/grid/track");
        game.Do("click UI Root/TankEquipDevSell/equipView/track");
        game.WaitFor(screen => screen.Contains("tankEquipName: \"悬挂  HVSS T84\"") && screen.Contains("button: \"研发\""));
        game.Do("click UI Root/TankEquipDevSell/equipView/detail/button");
        mark = game.Mark();
        // Research that costs coins raises the same prompt as a purchase, and the mark sits before
        // ok for the same reason as in the tank test.
        ConfirmPrompt("4000");
        // Tracks go as position 4, against 0 for the gun above.
        game.WaitForRequest(mark, "TankComponentDevReq", "\"pos\":4", "\"id\":51091", "\"tankid\":51090");
        // Once researched, the module is owned and the button turns to fitting.
        game.WaitFor(screen => screen.Contains("tankEquipName: \"悬挂  HVSS T84\"") && screen.Contains("button: \"装配\""));

        game.Do("click UI Root/TankEquipDevSell/close");
        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51080");
        game.WaitFor("lb_tankName: \"M4(US)\"");
    }

    [Fact]
    public void Equipment_is_bought_and_then_fitted_in_the_tanks_first_slot()
    {
        game.Do("click UI Root/UIMain/map/tankEquipItem1");
        // The test waits for the screen and the buy label together, so the assert below reads a
        // screen that is already filled.
        string screen = game.WaitFor(s => s.Contains("\n    UITankEquipSettings\n") && s.Contains("moneyIconText: \"购买\""));
        Assert.Contains("equipname: \"Improved Ventilation\"", screen);

        game.Do("click UI Root/UITankEquipSettings/buy");
        int mark = game.Mark();
        ConfirmPrompt("2000");
        game.WaitForRequest(mark, "TankEquipBuyReqRsp", "\"tankid\":51080", "\"id\":101");
        game.WaitFor("moneyIconText: \"装备\"");

        mark = game.Mark();
        game.Do("click UI Root/UITankEquipSettings/buy");
        // Fitting needs no prompt. Info lists the three equipment slots, with 101 in the first and
        // 0 in the empty ones.
        game.WaitForRequest(mark, "TankEquipSetReqRsp", "\"info\":[101,0,0]");
        game.WaitFor("moneyIconText: \"已装备\"");
        BackToLobby();
    }

    [Fact]
    public void A_paint_is_bought_into_the_tanks_first_paint_slot()
    {
        game.Do("click UI Root/UIMain/UIMainSelectTank/btn_coating");
        game.WaitFor("\n    UICoating\n");
        game.Do("click UI Root/UICoating/normalCoatingGrid/item(Clone)");
        // The cost shows as negative, and the prompt must name the same 1000.
        game.WaitFor("moneyCost: \"-1000\"");

        game.Do("click UI Root/UICoating/buy");
        int mark = game.Mark();
        ConfirmPrompt("1000");
        // Type 3 is the paint slots. Value holds three slots, with only the first set.
        game.WaitForRequest(mark, "TankItemSetReqRsp", "\"type\":3", "\"value\":[1,0,0]");
        // The slot now holds the picked paint, so the same pick would sell it.
        game.WaitFor("moneyType: \"出售\"");
        BackToLobby();
    }

    [Fact]
    public void A_battle_item_and_shells_are_loaded_from_the_garage_slots()
    {
        game.Do("click UI Root/UIMain/map/selectItem0");
        game.WaitFor(screen => screen.Contains("battleItemName: \"Small Repair Kit\"") && screen.Contains("battleItemMoney: \"350\""));
        // Auto-buy only flips its flag: the slots stay as saved, and nothing is bought unasked.
        int mark = game.Mark();
        game.Do("click UI Root/UIBattleItemSelect/tag1/battleItemAuto");
        game.WaitForRequest(mark, "TankItemSetReqRsp", "\"type\":0", "\"value\":[0,0,0]");

        game.Do("click UI Root/UIBattleItemSelect/tag1/battleItemBuy");
        mark = game.Mark();
        ConfirmPrompt("350");
        game.WaitForRequest(mark, "TankItemSetReqRsp", "\"type\":0", "\"value\":[1,0,0]");
        game.WaitFor("补给道具成功！");

        game.Do("click UI Root/UIBattleItemSelect/pages/bullets");
        game.WaitFor("bulletName: \"APCR\"");
        game.Do("click UI Root/UIBattleItemSelect/tag3/bulletGrid/bulletItem(Clone)/add");
        // The price shows as count times unit price: one APCR shell at 700, which matches the
        // prompt's 700.
        game.WaitFor("danjia: \"1*700\"");
        game.Do("click UI Root/UIBattleItemSelect/tag3/apply");
        mark = game.Mark();
        ConfirmPrompt("700");
        // Shells go as type 2, against 0 for battle items and 3 for paint.
        game.WaitForRequest(mark, "TankItemSetReqRsp", "\"type\":2", "\"value\":[40,1,0]");
        game.WaitFor("补给弹药成功！");
        BackToLobby();
    }

    [Fact]
    public void Research_short_of_experience_or_coin_is_refused_and_a_fitted_module_offers_nothing()
    {
        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51090");
        game.WaitFor("lb_tankName: \"M4A3E8(US)\"");
        game.Do("click UI Root/UIMain/UIMainTankUpgrades/grid/engine");

        // 150 of its own and 1500 global experience against 2000.
        game.Do("click UI Root/TankEquipDevSell/equipView/engine");
        game.WaitFor("tankEquipName: \"引擎  Ford GAF-T\"");
        game.Do("click UI Root/TankEquipDevSell/equipView/detail/button");
        // Experience of 150 + 1500 = 1650 falls short of 2000, so a refusal shows and no request
        // is awaited.
        game.WaitFor("msg: \"坦克研发经验不足\"");
        game.Do("click UI Root/MessagePrompt/okCenter");

        // 35000 coins against 50000.
        game.Do("click UI Root/TankEquipDevSell/equipView/radio");
        game.WaitFor("tankEquipName: \"电台  SCR 619\"");
        game.Do("click UI Root/TankEquipDevSell/equipView/detail/button");
        // The shortfall shown is 50000 − 35000 = 15000. This refusal comes as an AlertBuy, closed
        // by its cancel.
        game.WaitFor("message: \"钻石不足,还差15000\"");
        game.Do("click UI Root/AlertBuy/btnCancel");

        // Its only gun is the fitted one.
        game.Do("click UI Root/TankEquipDevSell/equipView/gun");
        // The wait also needs the AlertBuy gone, so the asserts read the gun panel and not a
        // screen still under the alert.
        string fitted = game.WaitFor(screen => screen.Contains("tankEquipName: \"主炮  76 mm M1A2\"") && !screen.Contains("\n    AlertBuy\n"));
        Assert.Contains("hasEquip\n", fitted);
        // With no button line at this depth, the fitted module offers no action.
        Assert.DoesNotContain("\n          button: ", fitted);

        game.Do("click UI Root/TankEquipDevSell/close");
        game.Do("click UI Root/UIMain/UIMainSelectTank/tankGrid/51080");
        game.WaitFor("lb_tankName: \"M4(US)\"");
    }
}
