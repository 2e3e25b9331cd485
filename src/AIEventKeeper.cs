/*
 * Declares shared game enumerations. They cover fire and asteroid-game states, UI scenarios,
 * object status effects, modules, audio sub-item picking, battle modes and shot results, honor
 * awards, bullet kinds, chat channels, player records, scene objects and friend status. None of
 * them has behavior. Most values are implicit and count up from the first member. Inserting a
 * member mid-list therefore renumbers every later member. Any code that stores or sends these as
 * integers depends on the declared order.
 */
using UnityEngine;


public enum FireState
{
    Init,
    Idle,
    Fire,
    Reset
}

public enum AsteroidGameState
{
    Init,
    Idle,
    Spawn,
    Wait,
    Barrage,
    BarrageWait,
    Reset
}

public enum EScenario
{
    none = 0,
    achievement,//成就
    main,//大厅

    battleMode,//战斗模式选在

    task,//任务
    taskDetail,//任务详情
    boxInfoOpen,//宝箱状态
    boxDetail,//宝箱详情
    boxGetReward,//宝箱领取奖励

    playerbag,//玩家背包
    pvp_room,//pvp房间

    tankUpgrade,//车辆升级

    pvp_mode_select,

    rank,
    rankMain,

    activitySevenDay,

    activityMain,
    shop,//商城
    common,
    tankShowRoom,//车库
    tankResearch,
    tankCoating,
    tankSell,
    tankDecoration,
    battleResult,
    matching,
    chat,
    player_change_res,//change map

    battle_item_setting, //战斗外消耗品
    buyParking,//购买停车位

    mail,//邮箱

    crewProficiency,  //乘员生产技能
    crewSkill,  //战斗技能
    crewSkillSpeedup, //战斗技能速成
    battleHistroy, //战斗记录
    tankEquipSettings, //装备预设配置

    clans,//工会
    clansDetail,//工会详情
    clansSettings,//工会设置

    setting,//设置
}

/// <summary>
/// none is declared last, so it equals 3. A zero-initialized EObjectState is invincible, not none.
/// </summary>
public enum EObjectState
{
    invincible,//||||HP不受影响，但车辆可正常行动||  esp:auto charge hp,unless take hit

    silence,//战术技能||  
    vertigo,//眩晕|||AI无法正常行动，炮塔不可自由旋转，但炮塔可以开火|||

    none,
}

/// <summary>
/// none sits in the middle at value 7, so invitation through absmanager are 8 to 11, and a zero
/// value is login.
/// </summary>
public enum EModule
{
    login,

    pvproom,
    battle_ai,
    battle_sync,
    battle_skill,
    battle_buf,
    guide,

    none,
    invitation,
    message_check_send,
    message_check_recv,
    absmanager,
}

public enum AudioSubItemType
{
    Clip = 0,
    Item = 1,
}

public enum AudioPickSubItemMode
{
    Disabled = 0,
    Random,
    RandomNotSameTwice,
    Sequence,
    SequenceWithRandomStart,
    AllSimultaneously,
    TwoSimultaneously,
    StartLoopSequenceWithFirst,
    RandomNotSameTwiceOddsEvens,
}

public enum BattleMode
{
    standard = 0,
    teamBattle,
    trainning,
}

public enum BattleShootType
{
    NORMAL = 0,
    RICOCHET,
    PENECHRATE,
    CRITICAL,
    IMMUMN,
    PERFECT,
}

/// <summary>
/// NONE is zero and each award uses its own bit (1, 2, 4).
/// </summary>
public enum BattlefieldHonorAward
{
    BATTLEFIELD_HONOR_AWARD_NONE = 0,
    BATTLEFIELD_HONOR_AWARD_BANNER = 1,
    BATTLEFIELD_HONOR_AWARD_MVP = 2,
    BATTLEFIELD_HONOR_AWARD_ASSISTANT = 4,
}

/// <summary>
/// Numbering starts at 1, so AP is 1 and HEAT is 4. A zero-initialized BulletType matches no
/// member.
/// </summary>
public enum BulletType
{
    AP = 1,
    APCR,
    HE,
    HEAT,
}

public enum Channel
{
    Channel_World = 0,
    Channel_Lobby,
    Channel_Room,
    Channel_Battlefield,
    Channel_Team,
    Channel_Whisper,
    Channel_Alliance,
    Channel_MainUI,
    Channel_Corps,
}

public enum ChatChannel
{
    all = 0,
    world,
    room,
    clan,
    system,
    friend,
}

public enum EPlayerRecord
{
    level = 0,
    headid,
    exp,
    pilot_count_sum,
    tank_count_sum,
}

public enum ERecordItemType
{
    JoinTime = 0,
    WinTime,
    LoseTime,
    EscapeTime,
    KillTankNum,
    AssistTime,
    DeadTime,
    HighestDamage,
    DailyKill,
}

/// <summary>
/// Numbering starts at 1 (tornado) up to block at 5. Zero matches no member.
/// </summary>
public enum ESceneOjbect
{
    tornado = 1,
    paint,
    quickSand,
    hiddenArea,
    block,
}

public enum FriendLineStatus
{
    FLStatus_Offline = 0,
    FLStatus_Online,
    FLStatus_Room,
    FLStatus_Instance,
    FLStatus_Fighting,
}

public enum FriendReqStatus
{
    FRStatus_UnHandle = 0,
    FRStatus_Accept,
    FRStatus_Refuse,
}

public enum FriendReqType
{
    FRType_Initiative = 0,
    FRType_Positive,
}
