/*
 * Shop, exchange, crew and parking tests for one shared game session. Each test clicks through
 * screens with Do and waits with WaitFor until the text dump shows an expected value. It takes a
 * Mark before the action that should reach the server, then checks with WaitForRequest or
 * ServerLogSince that the request was or was not sent. Balances carry over between tests through
 * the shared login, so absolute amounts such as 950 or 35400 depend on the state the earlier tests
 * leave behind.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The shop, the exchange, the crew and the parking slot as a player runs them from the lobby (one login shared),
/// then the branches they rest on: a gold purchase the store leaves unpaid, not enough gold for parking, not
/// enough coin for the crew. Each test goes back to the lobby when done.
/// </summary>
public class ShopTests : IClassFixture<Lobby>
{
    /// <summary>
    /// Taken from the class fixture, so every test in the class drives the same login and the same
    /// balances.
    /// </summary>
    readonly Session game;

    public ShopTests(Lobby lobby)
    {
        game = lobby.Game;
    }

    /// <summary>
    /// Pass screens innermost first, such as UICrewSkill then UICrewProficiency. Each back click
    /// waits until that screen's name no longer appears as a four-space-indented line, and the
    /// final wait confirms the lobby is showing again.
    /// </summary>
    void BackToLobby(params string[] screens)
    {
        foreach (string screen in screens)
        {
            game.Do("click UI Root/UIPlayerBasicProp/backBtn");
            game.WaitFor(s => !s.Contains("    " + screen + "\n"));
        }
        game.WaitFor("    UIMain\n");
    }

    /// <summary>
    /// Reads the first goldLabel number in a screen dump. If there is no match the group value is
    /// empty and int.Parse throws.
    /// </summary>
    static int Gold(string screen)
    {
        return int.Parse(Regex.Match(screen, "goldLabel: \"(\\d+)\"").Groups[1].Value);
    }

    [Fact]
    public void The_shops_VIP_tab_buys_a_day_of_VIP_for_gold()
    {
        game.Do("click UI Root/UIPlayerBasicProp/goldPanel");
        game.WaitFor("goldName: \"100金币\"");
        game.Do("click UI Root/UIShop/tabs/vip");
        string vip = game.WaitFor("goldName: \"1天0小时\"");
        Assert.Contains("goldName: \"30天0小时\"", vip);
        Assert.DoesNotContain("goldName: \"100金币\"", vip);

        game.Do("click UI Root/UIShop/vip/buy");
        game.WaitFor("msg: \"确定花费250金币吗?\"");
        // Marked just before the confirming click, so the request check sees only what follows it.
        int mark = game.Mark();
        game.Do("click UI Root/MessagePrompt/ok");
        game.WaitForRequest(mark, "BuyVipReqRsp", "\"id\":1");
        game.WaitFor("MessageWind: \"购买Vip1成功！\"");
        game.WaitFor("goldLabel: \"950\"");
        BackToLobby("UIShop");
    }

    [Fact]
    public void A_gold_pack_the_store_leaves_unpaid_grants_no_gold()
    {
        game.Do("click UI Root/UIPlayerBasicProp/goldPanel");
        int gold = Gold(game.WaitFor("goldName: \"550金币\""));
        game.Do("click UI Root/UIShop/gold/grid/item(Clone)#2/bg");
        game.WaitFor("currentPrice: \"4.99\"");
        int mark = game.Mark();
        game.Do("click UI Root/UIShop/gold/buy");
        string failed = game.WaitFor("msg: \"购买商品com.example.tankbattle.gold2失败，失败原因PaymentDeclined\"");
        // The balance shown with the failure message must equal the balance before the purchase,
        // and no recharge request may appear after the mark.
        Assert.Equal(gold, Gold(failed));
        Assert.DoesNotContain("AppaleRechargeReq", game.ServerLogSince(mark));
        game.Do("click UI Root/MessagePrompt/okCenter");
        BackToLobby("UIShop");
    }

    [Fact]
    public void Gold_exchanges_for_coin_at_the_configured_rate()
    {
        game.Do("click UI Root/UIPlayerBasicProp/coinPanel");
        // One goldup press buys 1 gold's worth: 1 × 400 = 400 coin, matching the rate shown.
        game.WaitFor("echangeRate: \"= 400\"");
        game.Do("press UI Root/UIPlayerChange/coin/goldup");
        game.Do("release");
        game.WaitFor("coin: \"400\"");
        int mark = game.Mark();
        game.Do("click UI Root/UIPlayerChange/coin/exchange");
        game.WaitForRequest(mark, "ExchangeCoinReqRsp", "\"count\":1");
        // The one gold is spent, leaving 0, and 400 coin is added to reach 35400.
        Assert.Contains("gold: \"0\"", game.WaitFor("playerCoin: \"35400\""));
        game.WaitFor("coinLabel: \"35400\"");
        // A typed amount shows on the amount it edits, and the other follows.
        game.Do("type UI Root/UIPlayerChange/coin/gold 2");
        // Typing 2 into the gold amount makes the coin side 2 × 400 = 800.
        Assert.Contains("coin: \"800\"", game.WaitFor("gold: \"2\""));
        BackToLobby("UIPlayerChange");
    }

    [Fact]
    public void Gold_turns_the_elite_tanks_experience_into_global_experience()
    {
        game.Do("click UI Root/UIPlayerBasicProp/gexpPanel");
        game.WaitFor("currentExp: \"300\"");
        game.Do("press UI Root/UIPlayerChange/exp/goldup");
        game.Do("release");
        game.WaitFor("gexp: \"40\"");
        int mark = game.Mark();
        game.Do("click UI Root/UIPlayerChange/exp/exchange");
        // The request also carries the elite tank's experience as a key and value pair, matching
        // the 300 shown before the exchange.
        game.WaitForRequest(mark, "ExchangenGlobalExpReqRsp", "\"count\":1", "\"key\":51080,\"value\":300");
        // One gold's worth of global experience is 40 here, so the tank's experience drops from
        // 300 to 260.
        game.WaitFor("currentExp: \"260\"");
        game.WaitFor("gexpLabel: \"1540\"");
        BackToLobby("UIPlayerChange");
    }

    [Fact]
    public void The_crew_shows_its_training_costs_and_changes_the_skill_in_training()
    {
        game.Do("click UI Root/UIMain/crewBtn");
        string proficiency = game.WaitFor("labelCurrentProficiency: \"0%\"");
        Assert.Contains("Cost: \"16000\"", proficiency);
        Assert.Contains("Cost: \"160\"", proficiency);

        game.Do("click UI Root/UICrewProficiency/btn_Skill");
        game.WaitFor("learned: \"当前等级1级,正在训练2级\"");
        game.Do("click UI Root/UICrewSkill/medium/grid/5");
        string other = game.WaitFor("skillName: \"Camouflage\"");
        Assert.Contains("Label: \"训练\"", other);
        int mark = game.Mark();
        game.Do("click UI Root/UICrewSkill/btnTrain");
        game.WaitForRequest(mark, "PilotSkillChangeReqRsp", "\"id\":5");
        game.WaitFor("Label: \"加速\"");
        BackToLobby("UICrewSkill", "UICrewProficiency");
    }

    [Fact]
    public void Not_enough_coin_for_the_crew_says_how_much_is_missing_and_sends_nothing()
    {
        // A server push of resource type 2 sets coin to 1000, so the 16000 speed-up leaves 16000 −
        // 1000 = 15000 missing.
        game.ServerSays("gate {\"type\": \"ResourceChangeRsp\", \"fields\": {\"type\": 2, \"curValue\": 1000, \"reason\": 0}}");
        game.WaitFor("coinLabel: \"1000\"");
        game.Do("click UI Root/UIMain/crewBtn");
        game.WaitFor("labelCurrentProficiency: \"0%\"");
        game.Do("click UI Root/UICrewProficiency/speedupGrid/75");
        game.WaitFor("speedupCost: \"16000\"");
        int mark = game.Mark();
        game.Do("click UI Root/UICrewProficiency/btn_TrainCrew");
        game.WaitFor("message: \"钻石不足,还差15000\"");
        Assert.DoesNotContain("TankBuyPilotExpReqRsp", game.ServerLogSince(mark));
        game.Do("click UI Root/AlertBuy/btnCancel");
        // Restores coin to 35000 so the other tests see the balance they expect.
        game.ServerSays("gate {\"type\": \"ResourceChangeRsp\", \"fields\": {\"type\": 2, \"curValue\": 35000, \"reason\": 0}}");
        game.WaitFor("coinLabel: \"35000\"");
        BackToLobby("UICrewProficiency");
    }

    [Fact]
    public void A_parking_slot_bought_for_gold_adds_a_free_slot_in_the_lobby()
    {
        // Three free slots before the purchase, four after the return to the lobby.
        game.WaitFor("freeCount: \"3\"");
        game.Do("click UI Root/UIMain/buyParking");
        string offers = game.WaitFor("cost: \"300\"");
        Assert.Contains("discount5: \"-10%\"", offers);
        game.Do("click UI Root/UIBuyParking/payBtn");
        game.WaitFor("msg: \"确定花费300金币吗?\"");
        int mark = game.Mark();
        game.Do("click UI Root/MessagePrompt/ok");
        game.WaitForRequest(mark, "BuyParkingReqRsp", "\"id\":1");
        game.WaitFor("goldLabel: \"900\"");
        BackToLobby("UIBuyParking");
        game.WaitFor("freeCount: \"4\"");
    }

    [Fact]
    public void Not_enough_gold_for_five_parking_slots_says_how_much_is_missing()
    {
        game.Do("click UI Root/UIMain/buyParking");
        // The current gold is read from the offer screen, so the expected shortfall is 1350 minus
        // that amount. For example, 900 gold gives 450. The check only holds while gold is below
        // 1350.
        int gold = Gold(game.WaitFor("cost5: \"1350\""));
        game.Do("click UI Root/UIBuyParking/buy5");
        game.WaitFor("cost: \"1350\"");
        int mark = game.Mark();
        game.Do("click UI Root/UIBuyParking/payBtn");
        game.WaitFor("message: \"金币不足,还差" + (1350 - gold) + "\"");
        Assert.DoesNotContain("BuyParkingReqRsp", game.ServerLogSince(mark));
        game.Do("click UI Root/AlertBuy/btnCancel");
        BackToLobby("UIBuyParking");
    }
}
