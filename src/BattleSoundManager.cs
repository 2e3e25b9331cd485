/*
 * Turns battle events such as gunfire, hits, destruction, engine state, module damage, collisions
 * and UI cues into AudioController clip names, and plays them at a position, a transform or the
 * main camera. Most methods build the clip name from the gun caliber, the first digit of the
 * tank's data ID and its data Type, or from shoot and subsystem type codes, often adding a random
 * numbered variant. The static fVolume is shared state: PlaySniperMode sets it to 0.8 on entry and
 * back to 1.0 on exit, and hit, destruction and engine methods scale their volumes from it, so
 * sniper on and off calls must come in pairs. Callers hold each engine loop in a ref AudioObject,
 * and PlayEngine crossfades it only when the clip name changes. Most engine methods, and hits
 * between two other tanks, stay silent when the sound source is farther than ID_MAX_ENGINE_DIS
 * units from the main camera.
 */
using UnityEngine;

public class BattleSoundManager
{
    /// <summary>
    /// Despite its name, ID_SpatialBlend is used only as a volume offset. Engine loops of tanks
    /// other than the local player get fVolume minus 0.7, which is 0.3 at normal volume and about
    /// 0.1 while sniper mode has set fVolume to 0.8.
    /// </summary>
    const float ID_SpatialBlend = 0.7f;
    public BattleSoundManager() { }

    /// <summary>
    /// Tank class codes compared against tank.data.Type. ID_TANK_LT selects the light collision
    /// clip in PlayTankCollision, while the engine methods compare Type with the literals 1, 2 and
    /// 3 instead.
    /// </summary>
    const int ID_TANK_LT = 1;
    const int ID_TANK_MT = 2;
    const int ID_TANK_HT = 3;

    /// <summary>
    /// Bullet type codes read by GetHitFileName. AP and APCR both map to the "ap" clip prefix, HC
    /// maps to "hc", and every other value, HE included, falls through to "he".
    /// </summary>
    const int ID_BULLET_AP = 1;
    const int ID_BULLET_APCR = 2;
    const int ID_BULLET_HC = 3;
    const int ID_BULLET_HE = 4;

    /// <summary>
    /// Distance in world units from the main camera beyond which sounds from tanks other than the
    /// local player are skipped. It also limits hits between two other tanks and falling trees.
    /// </summary>
    const int ID_MAX_ENGINE_DIS = 30;

    /// <summary>
    /// Public so that callers can pass them as the type argument of PlaySniperMode.
    /// </summary>
    public const int ID_Sniper_On = 1;
    public const int ID_Sniper_Off = 2;
    public const int ID_Sniper_Move = 3;

    /// <summary>
    /// Country codes returned by GetTankCountry and switched on by the engine methods. The values
    /// 1, 3, 4 and 5 are compared only with each other, never with the ID digit itself.
    /// </summary>
    const int ID_TANK_COUNTRY_DE = 1;
    /// <summary>
    /// Shared volume level, starting at 1.0, read by the hit, destruction and engine methods.
    /// PlaySniperMode is its only writer and switches it between 0.8 and 1.0.
    /// </summary>
    static float fVolume = 1.0f;

    const int ID_TANK_COUNTRY_UK = 3;
    const int ID_TANK_COUNTRY_RUSS = 4;
    const int ID_TANK_COUNTRY_USA = 5;
    /// <summary>
    /// init sounds
    /// </summary>
    /// 

    public static void Init(hamsterbyte.PoolMaster.ObjectPool poolManager)
    {
    }
    protected virtual void OnRegEvent()
    {
    }
    protected virtual void UnRegEvent()
    {
    }

    /// <summary>
    /// Builds a new System.Random on every call and returns a value from begin up to but excluding
    /// end. So RandomIndex(1, 3) yields 1 or 2, and RandomIndex(1, 1) always yields 1. Callers
    /// append the result after "_0", which makes it a two-digit variant suffix.
    /// </summary>
    static int RandomIndex(int begin, int end)
    {
        System.Random ran = new System.Random();
        return ran.Next(begin, end);
    }

    /// <summary>
    /// Classifies a tank by the first decimal digit of its ID. A leading 1 gives DE, 3 gives UK and
    /// 5 gives RUSS; any other leading digit, such as 2, 4 or 9, falls back to USA. For example, ID
    /// 30512 becomes the string "30512", its first character "3" matches, and UK is returned.
    /// </summary>
    static int GetTankCountry(uint tankID)
    {
        string strCountry = tankID.ToString().Substring(0, 1);

        if (strCountry == "1")
        {
            return ID_TANK_COUNTRY_DE;
        }

        if (strCountry == "3")
        {
            return ID_TANK_COUNTRY_UK;
        }

        if (strCountry == "5")
        {
            return ID_TANK_COUNTRY_RUSS;
        }
        return ID_TANK_COUNTRY_USA;
    }

    /// <summary>
    /// play the shoot sound
    /// </summary>
    /// <param name="tb">the shooting tank</param>
    /// <param name="tansform">owner transform</param>
    /// 
    public static void PlayFire(TankBase tb, Transform tansform)
    {
        // Picks one of six caliber bands using the same thresholds as GetTypeByCaliber (1000, 800,
        // 600, 450, 300). Within each band it uses the interior "gun_shot_inside" clip when the
        // aiming UI is in sniper mode, and the exterior gun clip otherwise. Example: caliber 750
        // falls in the 600 band and gives "main_gun_03", or "gun_shot_inside_main_01" while zoomed
        // in.
        uint caliber = tb.GetGunCaliber();
        bool isSniper = UIAiming.Instance().sniperMode;
        string name = "automatic_gun_01";
        float fVolume = 1.0f;

        AudioObject sfx = null;
        Vector3 pos = tansform.position;
        if (caliber >= 1000)
        {
            if (isSniper)
            {
                name = "gun_shot_inside_huge_01";
            }
            else
            {
                name = "huge_gun_01";
            }
        }
        else if (caliber >= 800)
        {
            if (isSniper)
            {
                name = "gun_shot_inside_large_01";
            }
            else
            {
                name = "large_gun_01";
            }
        }
        else if (caliber >= 600)
        {
            if (isSniper)
            {
                name = "gun_shot_inside_main_01";
            }
            else
            {
                name = "main_gun_03";
            }
        }
        else if (caliber >= 450)
        {
            if (isSniper)
            {
                name = "gun_shot_inside_medium_01";
            }
            else
            {
                name = "medium_gun_01";
            }
        }
        else if (caliber >= 300)
        {
            if (isSniper)
            {
                name = "gun_shot_inside_small_01";
            }
            else
            {
                name = "small_gun_01";
            }
        }
        else
        {
            // Calibers under 300 reuse the small interior clip in sniper mode, but use the
            // automatic gun clip outside it.
            if (isSniper)
            {
                name = "gun_shot_inside_small_01";
            }
            else
            {
                name = "automatic_gun_01";
            }
        }
        // The shot plays at the shooter's position, which was captured before the branches. No
        // volume is set here, so fire sounds do not follow the shared fVolume.
        sfx = AudioController.Play(name, pos, null);
    }

    public static void PlayBeginMusic()
    {



    }

    /// <summary>
    /// Maps a gun caliber to the size word used in hit clip names, testing thresholds from largest
    /// to smallest so that the first match wins. Calibers below 300 match nothing and keep the
    /// initial "medium". So 299 gives "medium", 300 gives "small", and 450 gives "medium" again.
    /// </summary>
    static string GetTypeByCaliber(uint n)
    {
        string result = "medium";

        if (n >= 1000)
        {
            result = "huge";
        }
        else if (n >= 800)
        {
            result = "large";
        }
        else if (n >= 600)
        {
            result = "main";
        }
        else if (n >= 450)
        {
            result = "medium";
        }
        else if (n >= 300)
        {
            result = "small";
        }
        return result;
    }

    /// <summary>
    /// Builds "surface_hits_" plus the size word plus a surface suffix. Field ground uses
    /// "_soft_01"; stone and any unlisted object type use "_hard_01"; water replaces the whole name
    /// and drops the size word. Example: an attacker with caliber 850 hitting stone gives
    /// "surface_hits_large_hard_01".
    /// </summary>
    public static void PlayHitObject(TankBase attacker, Vector3 pos, uint objType, byte bulletType)
    {
        uint caliber = attacker.GetGunCaliber();

        string name = "surface_hits_";

        name += GetTypeByCaliber(caliber);

        switch (objType)
        {
            case EnumObjType.EOT_Field:
                name += "_soft_01";
                break;
            case EnumObjType.EOT_Stone:
                name += "_hard_01";
                break;
            case EnumObjType.EOT_Water:
                name = "surface_hits_water_fall_01";
                break;
            default:
                name += "_hard_01";
                break;
        }
        AudioObject sfx = AudioController.Play(name, pos, null);
    }

    /// <summary>
    /// Chooses a crew announcement clip for a hit, with a random variant. Ricochet and pierce pick
    /// 01 or 02, and not pierced picks 01 to 03. Module hits share the pierce clip, and both
    /// critical kinds share the crit clip. Unknown shoot types return the fixed first ricochet
    /// clip.
    /// </summary>
    static string GetVoiceFileName(uint shootType)
    {
        string fileName = string.Empty;

        switch (shootType)
        {
            case EnumShootType.EST_Ricochet:
                fileName = "armor_ricochet_by_player_0" + RandomIndex(1, 3);
                break;
            case EnumShootType.EST_Pierced:
            case EnumShootType.EST_Module:
                fileName = "armor_pierced_by_player_0" + RandomIndex(1, 3);
                break;
            case EnumShootType.EST_NoPierced:
                fileName = "armor_not_pierced_by_player_0" + RandomIndex(1, 4);
                break;
            case EnumShootType.EST_CritPierced:
            case EnumShootType.EST_Critical:
                fileName = "armor_pierced_crit_by_player_0" + RandomIndex(1, 3);
                break;
            default:
                fileName = "armor_ricochet_by_player_01";
                break;

        }
        return fileName;
    }

    /// <summary>
    /// Composes "&lt;ammo&gt;_&lt;outcome&gt;_&lt;size&gt;_01" from the bullet type, shoot type and
    /// caliber. Module hits share the pierce outcome, both critical kinds share "_critical_hit_",
    /// and unknown shoot types also fall back to "_armor_pierce_". Example: APCR, EST_Pierced and
    /// caliber 500 give "ap" + "_armor_pierce_" + "medium" + "_01", which is
    /// "ap_armor_pierce_medium_01".
    /// </summary>
    static string GetHitFileName(uint shootType, int bulletType, uint n)
    {
        string fileName = string.Empty;

        if (bulletType == ID_BULLET_AP)
        {
            fileName = "ap";
        }
        else if (bulletType == ID_BULLET_APCR)
        {
            fileName = "ap";
        }
        else if (bulletType == ID_BULLET_HC)
        {
            fileName = "hc";

        }
        else
        {
            fileName = "he";
        }

        switch (shootType)
        {
            case EnumShootType.EST_Ricochet:
                fileName += "_ricochet_";
                break;
            case EnumShootType.EST_Pierced:
            case EnumShootType.EST_Module:
                fileName += "_armor_pierce_";
                break;
            case EnumShootType.EST_NoPierced:
                fileName += "_armor_not_pierce_";
                break;
            case EnumShootType.EST_CritPierced:
            case EnumShootType.EST_Critical:
                fileName += "_critical_hit_";
                break;
            default:
                fileName += "_armor_pierce_";
                break;
        }
        fileName += GetTypeByCaliber(n);
        fileName += "_01";

        return fileName;
    }

    public static void PlayHitTank(TankBase attacker, TankBase defender, Vector3 pos, uint shootType, byte bulletType)
    {
        bool isSniper = UIAiming.Instance().sniperMode;
        // The caliber always comes from the attacker's gun, even when the clip is heard from the
        // defender's side.
        uint caliber = attacker.GetGunCaliber();

        string fileName = string.Empty;
        string voiceName = string.Empty;

        // Starts from the shared level, so hits play at 0.8 while sniper mode is on. Only the
        // interior clips for a local player who is being hit reset it to full volume.
        float fVolume = BattleSoundManager.fVolume;
        // Three cases decide the clip: the local player fired, the local player was hit, or two
        // other tanks exchanged fire. Each case is identified by comparing SysEnv.userID with the
        // tank's player ID.
        if (SysEnv.userID == attacker.GetPlayerID())
        {
            voiceName = GetVoiceFileName(shootType);
            fileName = GetHitFileName(shootType, bulletType, caliber);
        }
        else
        {
            if (SysEnv.userID == defender.GetPlayerID())
            {
                // When the local player is hit while zoomed in, a generic interior clip replaces
                // the ammo-specific one. EST_Pierced gives the pierce clip, and every other shoot
                // type, critical kinds included, gives the not-pierced clip.
                if (isSniper)
                {
                    if (shootType == EnumShootType.EST_Pierced)
                    {
                        fileName = "hit_inside_pierce_basic_01";
                    }
                    else
                    {
                        fileName = "hit_inside_not_pierce_01";
                    }
                    fVolume = 1.0f;
                }
                else
                {
                    fileName = GetHitFileName(shootType, bulletType, caliber);
                }

            }
            else
            {
                // A fight between two other tanks is audible only when the defender is within
                // ID_MAX_ENGINE_DIS (30) units of the main camera. Beyond that, fileName stays
                // empty.
                if (Vector3.Distance(Camera.main.transform.position, defender.transform.position) > ID_MAX_ENGINE_DIS)
                {
                }
                else
                {
                    fileName = GetHitFileName(shootType, bulletType, caliber);
                }
            }
        }

        // An empty fileName, left by the distance cutoff, means nothing plays. Play may also
        // return null, so the volume is set only when a real object comes back.
        if (fileName.Length > 0)
        {
            AudioObject sfx = AudioController.Play(fileName, pos, null);
            if (sfx != null)
            {
                sfx.volume = fVolume;
            }
        }
    }

    /// <summary>
    /// The local player's own destruction plays at full volume. Other tanks' destruction plays at
    /// the shared level, which is 0.8 during sniper mode.
    /// </summary>
    public static void PlayDestroySound(TankBase tank, Vector3 pos)
    {
        AudioObject sfx = AudioController.Play("tank_destruction_01", pos, null);
        if (sfx != null)
        {
            if (tank.isPlayer)
            {
                sfx.volume = 1.0f;
            }
            else
            {
                sfx.volume = fVolume;
            }
        }
    }
    public static void PlayKill(TankBase attacker)
    {
        if (attacker.isPlayer)
        {

        }
    }

    public static void PlayDiscoverAlarm()
    {
        // The alarm is attached to the main camera rather than to any tank.
        AudioObject sfx = AudioController.Play("lamp_01", Camera.main.transform);
    }

    /// <summary>
    /// Starts a countdown tick only when neither timer clip is already playing, so repeated calls
    /// do not stack copies. A remainTime at or below zero selects "waitingtimer1", and any positive
    /// value selects "waitingtimer2".
    /// </summary>
    public static void PlayWaitTimer(int remainTime)
    {
        if (!AudioController.IsPlaying("waitingtimer1") && !AudioController.IsPlaying("waitingtimer2"))
        {
            AudioController.Play((remainTime <= 0) ? "waitingtimer1" : "waitingtimer2", Camera.main.transform);
        }
    }
    public static void PlayStart()
    {
    }

    /// <summary>
    /// On lowers the shared fVolume to 0.8 and Off restores it to 1.0, which changes the volume
    /// that later hit, destruction and engine calls apply. Move only plays a tone, and any other
    /// type plays nothing. On and Off must be paired, or the lowered level persists.
    /// </summary>
    public static void PlaySniperMode(TankBase tank, int type)
    {
        string name = string.Empty;

        if (type == ID_Sniper_On)
        {
            name = "snipermode_on";
            BattleSoundManager.fVolume = 0.8f;
        }
        else if (type == ID_Sniper_Off)
        {
            name = "snipermode_off";
            BattleSoundManager.fVolume = 1.0f;
        }
        else if (type == ID_Sniper_Move)
        {
            name = "sniper_mode_high_tone";
        }

        if (name.Length > 0)
        {
            AudioObject sfx = AudioController.Play(name, Camera.main.transform.position, null);
        }
    }

    /// <summary>
    /// Play the Engine sounds and move sounds
    /// </summary>
    public static void PlayEngineAccel1(Transform tansform, TankBase tank, bool accel)
    {
        // Engine sounds of other tanks are skipped entirely beyond ID_MAX_ENGINE_DIS units from
        // the camera. The local player's tank is never cut off by distance.
        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        // These defaults cover a Type other than 1, 2 or 3, because each country branch overrides
        // the pair only for those three values. Example: a leading ID digit of 5 with Type 3 gives
        // "kv85_accel_01" and "kv85_deccel_03".
        string n = "pz4_accel_long_01";
        string n1 = "pz4_deccel_03";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        n = "pz4_accel_long_01";
                        n1 = "pz4_deccel_short_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        n = "lt38_accel_short_04";
                        n1 = "lt38_deccel_short_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        n = "pz4_accel_03";
                        n1 = "pz4_deccel_03";
                    }

                    break;
                }
            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        n = "bt7_accel_01";
                        n1 = "bt7_deccel_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        n = "accel_long_02";
                        n1 = "deccel_short_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        n = "kv85_accel_01";
                        n1 = "kv85_deccel_03";
                    }
                    break;
                }
            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        n = "m3a1_accel_04";
                        n1 = "m3a1_deccel_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        n = "valen_accel_02";
                        n1 = "valen_deccel_03";
                    }
                    else if (tank.data.Type == 3)
                    {
                        n = "m60a3_accel_03";
                        n1 = "m60a3_deccel_02";
                    }
                    break;
                }
            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        n = "sherman_accel_short_01";
                        n1 = "sherman_deccel_short_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        n = "m4a1_accel_01";
                        n1 = "m4a1_deccel_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        n = "jackson_accel_04";
                        n1 = "jackson_deccel_01";
                    }
                    break;
                }
        }
        // One lookup fills both the acceleration and the deceleration name, and accel chooses
        // between them only at this point.
        if (!accel)
        {
            n = n1;
        }
        // The check is by clip name, so a clip that is already playing blocks a new one with the
        // same name. The player's volume is fVolume minus 0.3 (0.7, or 0.5 in sniper mode), and
        // other tanks get fVolume minus 0.5 (0.5, or 0.3).
        if (!AudioController.IsPlaying(n))
        {
            AudioObject sfx = AudioController.Play(n, tansform);
            if (sfx != null)
            {
                if (tank.isPlayer)
                {
                    sfx.volume = BattleSoundManager.fVolume - 0.3f;
                }
                else
                {
                    sfx.volume = BattleSoundManager.fVolume - 0.5f;
                }
            }
        }
    }

    /// <summary>
    /// Creates the tread sound once and stores it through the ref so the caller keeps the object.
    /// While treadSound is non-null, later calls return without touching it.
    /// </summary>
    public static void PlayTreadSound(ref AudioObject treadSound, Transform tansform, TankBase tank, int speed)
    {
        if (treadSound == null)
        {
            string n = "t05_20_01";
            treadSound = AudioController.Play(n, tansform);
            return;
        }

    }

    /// <summary>
    /// Picks a start clip and its matching idle loop by country and Type. It plays the start clip
    /// on the tank's transform, then queues the idle loop with PlayAfter so the loop follows the
    /// start. The idle object is returned, or null when the start clip could not be played. No
    /// distance cutoff is applied here.
    /// </summary>
    public static AudioObject PlayEngineStart(Transform tansform, TankBase tank)
    {
        string v_n = "pz4_start";
        string v_l_n = "pz4_idle_02";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        v_n = "pz4_start";
                        v_l_n = "pz4_idle_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        v_n = "lt38_start";
                        v_l_n = "lt38_idle_loop_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        v_n = "pz4_start_01";
                        v_l_n = "pz4_idle_02";
                    }
                    break;
                }
            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        v_n = "bt7_start_01";
                        v_l_n = "bt7_idle_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        v_n = "start_01";
                        v_l_n = "Low_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        v_n = "kv85_start_01";
                        v_l_n = "kv85_idle_01";
                    }
                    break;
                }
            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        v_n = "m3a1_start_01";
                        v_l_n = "m3a1_idle_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        v_n = "valen_start_01";
                        v_l_n = "valen_idle_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        v_n = "m60a3_start_01";
                        v_l_n = "m60a3_idle_01";
                    }
                    break;
                }
            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        v_n = "sherman_start_01";
                        v_l_n = "sherman_idle_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        v_n = "m4a1_start_01";
                        v_l_n = "m4a1_idle_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        v_n = "jackson_start_03";
                        v_l_n = "jackson_idle_02";
                    }
                    break;
                }
        }

        AudioObject sfxIdle = null;
        // Both clips use the "TankSFX" category volume instead of the shared fVolume, so sniper
        // mode does not change them.
        float volTankSFX = AudioController.GetCategoryVolume("TankSFX");
        if (tank.isPlayer)
        {
            AudioObject sfxStart = AudioController.Play(v_n, tansform, volTankSFX, 3);
            if (sfxStart != null)
            {
                sfxIdle = AudioController.PlayAfter(v_l_n, sfxStart, 0, volTankSFX);
            }

        }
        else
        {
            AudioObject sfxStart = AudioController.Play(v_n, tansform, volTankSFX, 4);
            if (sfxStart != null)
            {
                sfxIdle = AudioController.PlayAfter(v_l_n, sfxStart, 0, volTankSFX);
            }
        }

        return sfxIdle;
    }



    /// <summary>
    /// Resolves the idle loop for the tank's country and Type, then passes it to PlayEngine, which
    /// switches the caller's soundObj to that loop. The player keeps fVolume, and non-player tanks
    /// get fVolume minus ID_SpatialBlend, so the first assignment already holds the player's value.
    /// </summary>
    public static void PlayEngineIdle(ref AudioObject soundObj, Transform tansform, TankBase tank, float fadeTime = 0.5f)
    {
        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        string name = "pz4_idle_02";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "pz4_idle_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "lt38_idle_loop_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "pz4_idle_02";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "m3a1_idle_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "valen_idle_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "m60a3_idle_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "bt7_idle_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "Low_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "kv85_idle_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "sherman_idle_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "m4a1_idle_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "jackson_idle_02";
                    }
                    break;
                }
        }

        float fVolume = BattleSoundManager.fVolume;
        if (tank.isPlayer)
        {
            fVolume = BattleSoundManager.fVolume;
        }
        else
        {
            fVolume = BattleSoundManager.fVolume - ID_SpatialBlend;
        }


        PlayEngine(ref soundObj, tansform, name, fadeTime, fVolume);
    }

    /// <summary>
    /// Uses the same cutoff, selection and volume scheme as PlayEngineIdle, but with low-RPM loops.
    /// For the RUSS code with Type 2, this resolves to the same "Low_RPM_Loop_3s" name that the
    /// rotate method uses.
    /// </summary>
    public static void PlayEngineLowrpm(ref AudioObject soundObj, Transform tansform, TankBase tank, float fadeTime = 0.5f)
    {
        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        string name = "pz4_lowrpm_02";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "pz4_lowrpm_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "lt38_low_rpm_loop_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "pz4_lowrpm_05";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "bt7_lowrpm_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "Low_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "kv85_lowrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "m3a1_lowrpm_12";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "valen_lowrpm_06";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "m60a3_lowrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "sherman_low_rpm_loop_03";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "m4a1_lowrpm_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "jackson_lowrpm_01";
                    }
                    break;
                }
        }

        float fVolume = BattleSoundManager.fVolume;
        if (tank.isPlayer)
        {
            fVolume = BattleSoundManager.fVolume;

        }
        else
        {
            fVolume = BattleSoundManager.fVolume - ID_SpatialBlend;
        }


        PlayEngine(ref soundObj, tansform, name, fadeTime, fVolume);
    }
    /// <summary>
    /// Mid-RPM counterpart of the idle method. Because PlayEngine compares clip names, moving
    /// between two RPM states that resolve to the same name leaves the loop playing without a
    /// crossfade.
    /// </summary>
    public static void PlayEngineMidrpm(ref AudioObject soundObj, Transform tansform, TankBase tank, float fadeTime = 0.5f)
    {
        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        string name = "pz4_midrpm_02";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "pz4_lowrpm_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "lt38_mid_rpm_loop_02";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "pz4_midrpm_04";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "bt7_midrpm_03";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "Mid_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "kv85_midrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "m3a1_midrpm_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "valen_midrpm_04";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "m60a3_midrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "sherman_mid_rpm_loop_03";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "m4a1_midrpm_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "jackson_midrpm_04";
                    }
                    break;
                }
        }

        float fVolume = BattleSoundManager.fVolume;
        if (tank.isPlayer)
        {
            fVolume = BattleSoundManager.fVolume;

        }
        else
        {
            fVolume = BattleSoundManager.fVolume - ID_SpatialBlend;
        }


        PlayEngine(ref soundObj, tansform, name, fadeTime, fVolume);
    }

    public static void PlayEngineHighrpm(ref AudioObject soundObj, Transform tansform, TankBase tank, float fadeTime = 0.5f)
    {
        // This variant guards against a null tank or transform before reading tank.isPlayer.
        if (tank == null || tansform == null)
        {
            return;
        }

        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        string name = "pz4_highrpm_01";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "pz4_highrpm_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "lt38_mid_rpm_loop_02";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "pz4_highrpm_03";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "bt7_highrpm_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "High_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "kv85_highrpm_04";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "m3a1_highrpm_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "valen_midrpm_04";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "m60a3_higrpm_02";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "sherman_high_rpm_loop_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "m4a1_highrpm_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "jackson_highrpm_01";
                    }
                    break;
                }
        }

        float fVolume = BattleSoundManager.fVolume;
        if (tank.isPlayer)
        {
            fVolume = BattleSoundManager.fVolume;

        }
        else
        {
            fVolume = BattleSoundManager.fVolume - ID_SpatialBlend;
        }
        PlayEngine(ref soundObj, tansform, name, fadeTime, fVolume);
    }

    /// <summary>
    /// Turning in place reuses the low-RPM loops, except for DE Type 2, which has its own
    /// "lt38_turning" clip. It switches loops through PlayEngine like the other engine methods.
    /// </summary>
    public static void PlayRotate(ref AudioObject soundObj, Transform tansform, TankBase tank, float fadeTime = 0.5f)
    {
        if (!tank.isPlayer)
        {
            if (Vector3.Distance(Camera.main.transform.position, tank.transform.position) > ID_MAX_ENGINE_DIS)
            {
                return;
            }
        }
        string name = "pz4_lowrpm_02";
        switch (GetTankCountry(tank.data.ID))
        {
            case ID_TANK_COUNTRY_DE:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "pz4_lowrpm_02";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "lt38_turning";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "pz4_lowrpm_05";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_RUSS:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "bt7_lowrpm_01";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "Low_RPM_Loop_3s";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "kv85_lowrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_UK:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "m3a1_lowrpm_12";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "valen_lowrpm_06";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "m60a3_lowrpm_01";
                    }
                    break;
                }

            case ID_TANK_COUNTRY_USA:
                {
                    if (tank.data.Type == 1)
                    {
                        name = "sherman_low_rpm_loop_03";
                    }
                    else if (tank.data.Type == 2)
                    {
                        name = "m4a1_lowrpm_01";
                    }
                    else if (tank.data.Type == 3)
                    {
                        name = "jackson_lowrpm_01";
                    }
                    break;
                }
        }

        float fVolume = BattleSoundManager.fVolume;
        if (tank.isPlayer)
        {
            fVolume = BattleSoundManager.fVolume;

        }
        else
        {
            fVolume = BattleSoundManager.fVolume - ID_SpatialBlend;
        }


        PlayEngine(ref soundObj, tansform, name, fadeTime, fVolume);
    }

    /// <summary>
    /// Keeps one AudioObject per caller for an engine loop. The first call only creates the object,
    /// so that call plays at the clip's own level and ignores the volume argument. Later calls
    /// switch the loop by crossfading: the current source fades out, SwitchAudioSources moves to
    /// the other source, the new clip starts and fades in, and the volume is applied last.
    /// </summary>
    static void PlayEngine(ref AudioObject soundObj, Transform tansform, string sName, float fadeTime, float volume)
    {
        // A null soundObj means the caller has no loop yet. The new object is written back through
        // the ref so the next call reuses it.
        if (soundObj == null)
        {
            soundObj = AudioController.Play(sName, tansform);
            return;
        }

        // audioID is compared with the requested name, so a stopped object that holds the same
        // clip is restarted through the crossfade path. A playing one is left alone, which makes
        // repeated calls cheap.
        if (soundObj.audioID == sName && soundObj.IsPlaying())
        {
            return;
        }
        soundObj.FadeOut(fadeTime);
        soundObj.SwitchAudioSources();
        soundObj.PlayNow(sName);
        soundObj.FadeIn(fadeTime);
        soundObj.volume = volume;
    }

    /// <summary>
    /// Play the system broken sounds
    /// </summary>
    /// 
    public static void PlaySystemBroken(Transform transform, byte id, int state)
    {
        // The damaged, destroyed and functional names are all built first, and state then decides
        // which one is used. Ammo bay and fuel tank build only a damaged name, so their destroyed
        // and repaired states leave fileName empty and play no announcement.
        string fileName = string.Empty;
        string deadFile = string.Empty;
        string repairFile = string.Empty;

        switch (id)
        {
            case ESBrokenType.ESBT_Gun:
                // RandomIndex(1, 1) always returns 1, so this resolves to "gun_damaged_01".
                fileName = "gun_damaged_0" + RandomIndex(1, 1);
                deadFile = "gun_destroyed_0" + RandomIndex(1, 3);
                repairFile = "gun_functional_01" + RandomIndex(1, 2);
                break;
            case ESBrokenType.ESBT_Rotator:
                fileName = "turret_rotator_damaged_0" + RandomIndex(1, 1);
                deadFile = "turret_rotator_destroyed_0" + RandomIndex(1, 1);
                repairFile = "turret_rotator_functional_0" + RandomIndex(1, 1);
                break;
            case ESBrokenType.ESBT_AmmoBay:
                fileName = "ammo_bay_damaged_0" + RandomIndex(1, 4);
                break;
            case ESBrokenType.ESBT_Track:
                fileName = "track_damaged_0" + RandomIndex(1, 2);
                deadFile = "track_destroyed_0" + RandomIndex(1, 4);
                repairFile = "track_functional_0" + RandomIndex(1, 2);
                break;
            case ESBrokenType.ESBT_Engine:
                fileName = "engine_damaged_0" + RandomIndex(1, 1);
                deadFile = "engine_destroyed_0" + RandomIndex(1, 3);
                repairFile = "engine_functional_0" + RandomIndex(1, 3);
                break;
            case ESBrokenType.ESBT_Fueltank:
                fileName = "fuel_tank_damaged_0" + RandomIndex(1, 2);
                break;
            case ESBrokenType.ESBT_PeriscopeCaliber:
                fileName = "surveying_devices_damaged_0" + RandomIndex(1, 2);
                deadFile = "surveying_devices_destroyed_0" + RandomIndex(1, 4);
                repairFile = "surveying_devices_functional_0" + RandomIndex(1, 3);
                break;
        }

        // A repair always plays its mechanical cue, "tread_fixed_01" for tracks and "repair_08"
        // otherwise, before the announcement check below. So the cue plays even when the voice
        // line is suppressed. BROKEN keeps the damaged name chosen above.
        if (state == ESBrokenState.ESBS_REPAIR)
        {
            fileName = repairFile;
            if (id == ESBrokenType.ESBT_Track)
            {
                AudioController.Play("tread_fixed_01", transform);
            }
            else
            {
                AudioController.Play("repair_08", transform);
            }
        }
        else if (state == ESBrokenState.ESBS_BROKEN)
        {

        }
        else if (state == ESBrokenState.ESBS_DEAD)
        {
            fileName = deadFile;
        }

        // While AudioController reports any module announcement as playing, the new announcement
        // is dropped, so these voice lines do not stack.
        if (AudioController.GetPlayingAudioObjectsCountByName("gun_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("gun_destroyed") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("gun_functional") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("turret_rotator_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("turret_rotator_destroyed") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("turret_rotator_functional") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("ammo_bay_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("track_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("track_destroyed") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("track_functional") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("engine_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("engine_destroyed") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("engine_functional") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("fuel_tank_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("surveying_devices_damaged") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("surveying_devices_destroyed") > 0 ||
          AudioController.GetPlayingAudioObjectsCountByName("surveying_devices_functional") > 0)
        {
            return;
        }

        // An unknown id, or a state with no matching clip, leaves fileName empty, and nothing
        // further plays.
        if (fileName != string.Empty)
        {
            AudioObject sfx = AudioController.Play(fileName, transform);
        }

    }

    /// <summary>
    /// play the pilot was shoted
    /// </summary>
    public static void PlayPilotBroken(Transform tansform, byte id, int state)
    {
        string fileName = string.Empty;
        switch (id)
        {
            case EPSubSystemType.EST_Commander:
                // Each crew role draws a random variant: commander 01 or 02, driver and gunner 01
                // to 03, and loader 01 only.
                fileName = "commander_killed_0" + RandomIndex(1, 3);
                if (AudioController.GetPlayingAudioObjectsCount(fileName, 16) > 0)
                {
                    return;
                }
                break;
            case EPSubSystemType.EST_Driver:
                fileName = "driver_killed_0" + RandomIndex(1, 4);
                if (AudioController.GetPlayingAudioObjectsCount(fileName, 13) > 0)
                {
                    return;
                }
                break;
            case EPSubSystemType.EST_Gunner:
                fileName = "gunner_killed_0" + RandomIndex(1, 4);
                if (AudioController.GetPlayingAudioObjectsCount(fileName, 16) > 0)
                {
                    return;
                }
                break;
            case EPSubSystemType.EST_Loader:
                fileName = "loader_killed_0" + RandomIndex(1, 2);
                break;
        }

        // A state of 0 replaces the crew clip name with the medikit clip.
        if (state == 0)
        {
            fileName = "medikit_03";
        }

        if (AudioController.GetPlayingAudioObjectsCountByName("commander_killed") > 0 ||
           AudioController.GetPlayingAudioObjectsCountByName("driver_killed") > 0 ||
           AudioController.GetPlayingAudioObjectsCountByName("gunner_killed") > 0 ||
           AudioController.GetPlayingAudioObjectsCountByName("loader_killed") > 0)
        {
            return;
        }
    }

    public static void PlayTreeFallDown(Transform transform)
    {
        // Falling trees use the same 30-unit camera cutoff as the engines, and pick one of five
        // variants, 01 to 05.
        if (Vector3.Distance(Camera.main.transform.position, transform.position) > ID_MAX_ENGINE_DIS)
        {
            return;
        }
        AudioObject sfx = AudioController.Play("treefall_down_0" + RandomIndex(1, 6), transform);
    }

    /// <summary>
    /// Only the local player's collisions are voiced. The "House", "d_wall" and "Stone" tags give a
    /// light impact for Type 1 (ID_TANK_LT) and a heavy impact for every other type. Trees and
    /// debris have their own clip families, and any other tag uses the heavy impact. RandomIndex(1,
    /// 5) picks variants 01 to 04.
    /// </summary>
    public static void PlayTankCollision(TankBase tank, string collisionTag)
    {
        if (!tank.isPlayer)
        {
            return;
        }
        string fileName = string.Empty;
        if (collisionTag == "House" ||
            collisionTag == "d_wall" ||
            collisionTag == "Stone")
        {
            if (tank.data.Type == ID_TANK_LT)
            {
                fileName = "tanks_tanks_physics_common_tank_light_hit_0" + RandomIndex(1, 5);
            }
            else
            {
                fileName = "tanks_tanks_physics_common_tank_heavy_hit_0" + RandomIndex(1, 5);

            }
        }
        else if (collisionTag == "d_tree")
        {
            fileName = "wood_box_mid_0" + RandomIndex(1, 4);
        }
        else if (collisionTag == "Debris")
        {
            fileName = "car_corps_0" + RandomIndex(1, 4);

        }
        else
        {
            fileName = "tanks_tanks_physics_common_tank_heavy_hit_0" + RandomIndex(1, 5);

        }
        if (fileName != string.Empty)
        {
            AudioObject sfx = AudioController.Play(fileName, tank.transform);
        }
    }
    public static void PlayCDCompleted(TankBase tank)
    {
        // The reload-complete cue plays only on the local player's tank; cooldowns of other tanks
        // are silent.
        if (tank.isPlayer)
        {
            AudioController.Play("howitzer_load_01", tank.transform);
        }
    }

    public static void PlayBulletMiss(TankBase tank)
    {
        // RandomIndex(1, 2) always returns 1, so only "tracer_pass_01" plays, only for the local
        // player, and at the camera.
        if (tank.isPlayer)
        {
            AudioController.Play("tracer_pass_0" + RandomIndex(1, 2), Camera.main.transform);
        }
    }

    /// <summary>
    /// Maps quick-chat codes 1 to 5 to command clips played at the camera. Code 0 and any other
    /// code play nothing.
    /// </summary>
    public static void quickChat(int type)
    {
        switch (type)
        {
            case 0:
                {
                    break;
                }
            case 1:
                {
                    AudioController.Play("quick_commands_attack", Camera.main.transform);
                    break;
                }
            case 2:
                {
                    AudioController.Play("quick_commands_help_me", Camera.main.transform);
                    break;
                }
            case 3:
                {
                    AudioController.Play("quick_commands_attack_target", Camera.main.transform);
                    break;
                }
            case 4:
                {
                    AudioController.Play("quick_commands_capture_base", Camera.main.transform);
                    break;
                }
            case 5:
                {
                    AudioController.Play("quick_commands_positive", Camera.main.transform);
                    break;
                }
        }
    }

    public static void FirstLight()
    {
        // Plays the spotting announcement at the camera, with no player or distance check.
        AudioController.Play("enemy_sighted", Camera.main.transform);
    }

    public static void UIclose()
    {
        AudioController.Play("quick_commands_close", Camera.main.transform);
    }
    public static void UIopen()
    {
        AudioController.Play("quick_commands_open", Camera.main.transform);
    }


}
