/*
 * Turns a tank's component data into four integer ratings (firepower, defense, mobility and
 * concealment) and turns each rating into a strength by dividing by 4000. Each PlayerTank overload
 * picks the installed component's data, or the default component's when none is installed. It then
 * calls the overload that takes component data, which holds the formula. Values are truncated to
 * int at the points shown, so fractional parts are lost.
 */
using Table;
using DataWrapper;

public class TankStatistic
{
    /// <summary>
    /// 有改装件的基础数据
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static int GetFirePower(PlayerTank tank)
    {
        // An installed gun wins; defaultGun is read only when tank.gun is null, and the same
        // fallback is used for every component below.
        TankComponentGun gun = tank.gun != null ? tank.gun.data : tank.defaultGun.data;
        return GetFirePower(gun);
    }

    /// <summary>
    /// 多个或单个值的火力输出
    /// </summary>
    public static int GetFirePower(TankComponentGun gun)
    {
        int value = 0;

        float firstValue = 0;
        // Guns with LoadBulletNum above zero are rated by magazine: 60000 / LoadBulletSpeed ×
        // attack × LoadBulletNum × penetration / 300; the others use Rateire / 100 × attack ×
        // penetration / 300.
        if (gun.LoadBulletNum > 0)
        {
            firstValue = 60000f / gun.LoadBulletSpeed * gun.GetAttack(0) * gun.LoadBulletNum * gun.GetPenetrate(0) / 300f;
        }
        else
        {
            firstValue = ((float) gun.Rateire / 100) * gun.GetAttack(0) * gun.GetPenetrate(0) / 300f;
        }
        
        // Example: Rateire 600, attack 200 and penetration 150 give 6 × 200 × 150 / 300 = 600;
        // with OneHundredAccuracy 50 and AimTime 2000 the total is 600 + 150 + 120 + 30 = 900, a
        // strength of 0.225.
        value = (int)firstValue + gun.GetPenetrate(0) + (int)(6000 / (float)gun.OneHundredAccuracy) + (int)(60000f / gun.AimTime); 
        return value;
    }

    /// <summary>
    /// 火力强度
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static float GetFirePowerStrength(PlayerTank tank)
    {
        return (float)GetFirePower(tank)/4000;
    }

    public static float GetFirePowerStrength(TankComponentGun gun)
    {
        return (float)GetFirePower(gun)/4000;
    }

    /// <summary>
    /// 多个或单个密度
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static int GetDefense(PlayerTank tank)
    {
        TankComponentBody body = tank.body != null ? tank.body.data : tank.defaultBody.data;
        TankComponentTurret turret = tank.turret != null ? tank.turret.data : tank.defaultTurret.data;

        return GetDefense(body, turret);
    }

    public static int GetDefense(TankComponentBody body, TankComponentTurret turret)
    {
        int value = 0;

        // Body hit points and the two armor values are summed, divided by 100 and truncated, then
        // the three turret armors at indices 0 to 2 are added: 3000 + 100 + 100 gives 32, and
        // adding 80, 60 and 40 makes 212.
        value = (int)(((float)body.Hp + (float)body.Armor1 + (float)body.Armor2) / 100.0f) + turret.GetArmor(0) + turret.GetArmor(1) +
                turret.GetArmor(2);

        return value;
    }

    /// <summary>
    /// 防御强度
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static  float GetDefenseStrength(PlayerTank tank)
    {
        return (float)GetDefense(tank) / 4000;
    }

    public static float GetDefenseStrength(TankComponentBody body, TankComponentTurret turret)
    {
        return (float)GetDefense(body, turret) / 4000;
    }

    public static int GetMobility(PlayerTank tank)
    {
        TankComponentBody body = tank.body != null ? tank.body.data : tank.defaultBody.data;
        TankComponentTurret turret = tank.turret != null ? tank.turret.data : tank.defaultTurret.data;

        TankComponentGun gun = tank.gun != null ? tank.gun.data : tank.defaultGun.data;
        TankComponentEngine engine = tank.engine != null ? tank.engine.data : tank.defaultEngine.data;

        TankComponentRadio radio = tank.radio != null ? tank.radio.data : tank.defaultRadio.data;
        TankComponentTrack track = tank.track != null ? tank.track.data : tank.defaultTrack.data;
        return GetMobility(body, engine, gun, radio, track, turret);
    }

    /// <summary>
    /// 机动力
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static int GetMobility(TankComponentBody body, TankComponentEngine engine,TankComponentGun gun,TankComponentRadio radio, TankComponentTrack track, TankComponentTurret turret)
    {
        float value = 0;

        // Forward speed counts in tenths and back speed in twentieths; weight enters inversely
        // through the summed body, turret, radio and track weights, so a total weight of 2000 adds
        // 50. Engine power adds a hundredth, and the float sum is truncated once at the end.
        value = body.ForwardSpeed/10.0f + body.BackSpeed/20.0f + 100000.0f/((float)body.Weight + (float)turret.Weight + (float)radio.Weight + (float)track.Weight) + ((float)engine.Power/100.0f);

        return (int)value;
    }

    public static float GetMobilityStrength(PlayerTank tank)
    {

        return (float)GetMobility(tank)/4000;
    }

    public static float GetMobilityStrength(TankComponentBody body, TankComponentEngine engine, TankComponentGun gun, TankComponentRadio radio, TankComponentTrack track, TankComponentTurret turret)
    {
        return (float)GetMobility(body, engine, gun, radio, track, turret) / 4000;
    }

    /// <summary>
    /// 多个或单个隐蔽
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static int GetHide(PlayerTank tank)
    {
        TankComponentBody body = tank.body != null ? tank.body.data : tank.defaultBody.data;

        return GetHide(body);
    }

    public static int GetHide(TankComponentBody body)
    {
        int value = 0;

        // The four body hide values are summed, scaled by 0.7 and truncated: 100 + 80 + 120 + 90 =
        // 390 gives 273.
        float firstValue = (float)(body.StaticHide + body.StaticFireHide + body.DynamicHide + body.DynamicFireHide);
        value = (int)(firstValue * 0.7f);

        return value;
    }

    /// <summary>
    /// 隐蔽 车体隐蔽
    /// </summary>
    /// <param name="tank"></param>
    /// <returns></returns>
    public static float GetHideStrength(PlayerTank tank)
    {
        return (float)GetHide(tank)/4000;
    }

    public static float GetHideStrength(TankComponentBody body)
    {
        return (float)GetHide(body) / 4000;
    }
}
