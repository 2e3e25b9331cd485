/*
 * Fills the player's data without a network: LogIn resets the engine, shows the start screen,
 * tells UIStart the gate has connected, then hands four login replies to Proto.Dispatch in a fixed
 * order. The tests then read Player.instance, and the second test sends further replies to check
 * that they change the data.
 */
using DataWrapper;
using Message;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's data: the login replies that SafeLogin waits for, handed out by the game's own
/// dispatch, fill what the lobby reads; later replies change it.
/// </summary>
public class PlayerDataTests
{
    const int TankId = 51080;

    static Struct.TankInfo Tank()
    {
        // Every part id is TankId, matching the single entry LogIn adds to each part list.
        return new Struct.TankInfo { id = TankId, BodyID = TankId, GunID = TankId, TurretID = TankId, RadioID = TankId, EngineID = TankId, TrackID = TankId, DevExp = 300 };
    }

    /// <summary>
    /// The start screen as the server choice leaves it, after the gate has connected.
    /// </summary>
    static void LogIn()
    {
        EngineHost.Reset();
        Common.GenerateResource("UI/UI Root");
        SysEnv.userID = 10001;
        SysEnv.setToKenStr("stand-in-token-10001");
        UIManager.Instance.PushUI("UI/Start/UIStart");
        EngineHost.RunFrames(2);
        // UIStart.instance is used only after two frames have run past the push.
        UIStart.instance.OnEvent(SocketFactory.MAIN_SOCKET_NAME);

        Struct.PlayerBaseInfo baseInfo = new Struct.PlayerBaseInfo { uid = 10001, gold = 1200, coin = 35000, gExp = 1500, curTankID = TankId, parking = 5 };
        baseInfo.name = "Tom";
        TankDetailInfoListRsp tanks = new TankDetailInfoListRsp();
        tanks.Tanks.Add(Tank());
        foreach (var parts in new[] { tanks.BodyIDS, tanks.GunIDS, tanks.TurretS, tanks.RadioIDS, tanks.EngineIDS, tanks.TrackIDS })
            parts.Add(new Struct.IDLevel { id = TankId, Level = 1 });

        // The tank list is dispatched before ChangeBattleTankRsp, so the selected id names a tank
        // already in the list.
        Proto.Dispatch(new PlayerRecordInfoRsp { uid = 10001 });
        Proto.Dispatch(new PlayerDetailInfoRsp { baseInfo = baseInfo });
        Proto.Dispatch(tanks);
        Proto.Dispatch(new ChangeBattleTankRsp { id = TankId });
    }

    [Fact]
    public void The_login_replies_give_the_lobby_its_tanks_selected_tank_and_money()
    {
        LogIn();

        Player player = Player.instance;
        Assert.Equal(TankId, Assert.Single(player.tanks).id);
        Assert.Equal(TankId, player.currentSelectedTank.id);
        Assert.Equal("M4", player.currentSelectedTank.data.Name);
        Assert.Equal(1200u, player.goldNew);
        Assert.Equal(35000u, player.coinNew);
        Assert.Equal(1500u, player.globalexp);
        Assert.Equal("Tom", player.name);
    }

    [Fact]
    public void A_resource_change_and_a_tank_update_change_what_the_lobby_reads()
    {
        LogIn();

        // Type 1 moves gold from the 1200 that LogIn gave to 1700.
        Proto.Dispatch(new ResourceChangeRsp { type = 1, curValue = 1700, reason = 0 });
        Assert.Equal(1700u, Player.instance.goldNew);

        Struct.TankInfo update = Tank();
        // The update adds coating 7 and turns on auto-buy, so FindTank shows whether the stored
        // detail was replaced.
        update.coating.Add(7);
        update.coatingAutoBuy = true;
        Proto.Dispatch(new TankInfoUpdateRsp { tank = update });
        PlayerTank tank = Player.instance.FindTank(TankId);
        Assert.Equal(7, Assert.Single(tank.detail.coating));
        Assert.True(tank.detail.coatingAutoBuy);
    }
}
