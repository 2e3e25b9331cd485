/*
 * Maps SpriteKey values to sprite names through a dictionary that the static constructor fills
 * once, and builds level sprite names.
 */
using UnityEngine;
using System.Collections.Generic;


public static class SpriteNameHelper
{

    private static Dictionary<SpriteKey, string> kv;

    static SpriteNameHelper()
    {
        Init();
    }

    private static void Init()
    {
        kv = new Dictionary<SpriteKey, string>();
        kv.Add(SpriteKey.friend_stateFriend, "Friends-Icon");
        kv.Add(SpriteKey.friend_stateOneway, "User-Icon");
        kv.Add(SpriteKey.friend_stateStranger, "User-Question-Icon");

        kv.Add(SpriteKey.bullet_ap, "AP");
        kv.Add(SpriteKey.bullet_apcr, "APCR");
        kv.Add(SpriteKey.bullet_he, "HE");
        kv.Add(SpriteKey.bullet_heat, "HEAT");

        kv.Add(SpriteKey.tankType_LT, "1");
        kv.Add(SpriteKey.tankType_MT, "2");
        kv.Add(SpriteKey.tankType_HT, "3");

        kv.Add(SpriteKey.miniMap_flag, "flag");
        kv.Add(SpriteKey.miniMap_home1, "group0");
        kv.Add(SpriteKey.miniMap_home2, "group1");
    }
    public static string GetSpriteName(SpriteKey key)
    {
        // The dictionary indexer throws KeyNotFoundException for any key not added in Init.
        return kv[key];
    }

    public static string GetRomaLV(uint lv)
    {
        // For example, level 3 gives lv3.
        return "lv" + lv;
    }
}
