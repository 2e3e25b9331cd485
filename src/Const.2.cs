public class Const
{
	/// <summary>
	/// Being a const, this number is compiled into every assembly that uses it. A peer built before
	/// a change keeps the old value until it is rebuilt.
	/// </summary>
	public const uint PROTOVERSION_ID = 6;
	/// <summary>
	/// Server type codes run from 1 to 11 with no gaps, so zero never names a server type.
	/// </summary>
	public const uint SERVER_TYPE_GATE = 1;
	public const uint SERVER_TYPE_LOGIC = 2;
	public const uint SERVER_TYPE_BATTLE = 3;
	public const uint SERVER_TYPE_SUPER = 4;
	public const uint SERVER_TYPE_MATCH = 5;
	public const uint SERVER_TYPE_LOGIN = 6;
	public const uint SERVER_TYPE_HTTP = 7;
	public const uint SERVER_TYPE_MAIL = 8;
	public const uint SERVER_TYPE_DB = 9;
	public const uint SERVER_TYPE_SOCIAL = 10;
	public const uint SERVER_TYPE_LOG = 11;
	
	/// <summary>
	/// The IDs from here down to ID_GEN_PROTOCOL all stay below 256, so each fits in a single byte.
	/// </summary>
	public const uint ID_NEED_CRC_BEGIN           = 135;
	public const uint ID_PLAYER_LOGIN             = 136; //玩家登录, 以及断线重连登录
	public const uint ID_PLAYER_ACTIVE            = 137; //玩家活动包, 客户端10秒1个, 10秒8次
	public const uint ID_RECONNECT_SET_IP         = 138; //断线重连时设置全局变量
	public const uint ID_PLAYER_FREE              = 139; //玩家退出
	public const uint ID_PLAYER_ACTIVE_TIMEOUT    = 140; //玩家因超时被踢掉线
    public const uint ID_MULTI_COMMAND			  = 249;
    public const uint ID_PROTOBUF_MSG			  = 250; //ID_PROTOBUF_MSG + teamplate(xxx_req, hello/10002) = two bytes send
    public const uint ID_GEN_PROTOCOL			  = 254;



	// tank components
	public const uint TANK_COMPONENT_TYPE_BODY    = 1;
	/// <summary>
	/// Values overlap across groups. For example, 2 is GUN here, and also BATTLE_TYPE_CUSTOM,
	/// ROOM_STATE_START and BULLET_TYPE_APCR. A number only has meaning against the group of the
	/// field that carries it.
	/// </summary>
	public const uint TANK_COMPONENT_TYPE_GUN     = 2;
	public const uint TANK_COMPONENT_TYPE_TURRET  = 3;
	public const uint TANK_COMPONENT_TYPE_RADIO   = 4;
	public const uint TANK_COMPONENT_TYPE_ENGINE  = 5;
	public const uint TANK_COMPONENT_TYPE_TRACK   = 6;
	
	// battle vs type
	public const uint BATTLE_TYPE_STANDARD        = 1;
	public const uint BATTLE_TYPE_CUSTOM          = 2;	
	
	//room state
	public const uint ROOM_STATE_WAITTING         = 0;
	/// <summary>
	/// ROOM_STATE_WAITTING is 0, the default of an unset uint, so a room whose state was never
	/// assigned reads as waiting.
	/// </summary>
	public const uint ROOM_STATE_MATCHING         = 1;
	public const uint ROOM_STATE_START            = 2;
	public const uint ROOM_STATE_END              = 3;
	
	// battle state
	public const uint BATTLE_STATE_LOAD           = 0;
	/// <summary>
	/// BATTLE_STATE_LOAD is 0, so a battle state that was never assigned reads as loading.
	/// </summary>
	public const uint BATTLE_STATE_WAITTING       = 1;
	public const uint BATTLE_STATE_START	      = 2;
	public const uint BATTLE_STATE_FINISHED       = 3;
	public const uint BATTLE_STATE_FREE			  = 4;
	
	// battle win type
	public const uint BATTLE_WIN_TYPE_KILL        = 1;
	public const uint BATTLE_WIN_TYPE_OCCUPY      = 2;
	public const uint BATTLE_WIN_TYPE_TIMEOUT     = 3;
	
	/// <summary>
	/// Attack types start at 0, unlike the bullet types, so ATTACK_TYPE_NORMAL is also what an
	/// unset field holds.
	/// </summary>
	public const uint ATTACK_TYPE_NORMAL          = 0;
	public const uint ATTACK_TYPE_RICOCHET        = 1;  // 跳弹
	public const uint ATTACK_TYPE_PENETRATE       = 2;  // 击穿
	public const uint ATTACK_TYPE_NO_PENETRATE    = 3;  // 未击穿
	public const uint ATTACK_TYPE_PERFET          = 4;  // 免伤
	public const uint ATTACK_TYPE_BUSH            = 5;  // 灌木丛免伤
	
	// player state
	public const uint PLAYER_STATE_NOLOGIN        = 0;
	/// <summary>
	/// PLAYER_STATE_NOLOGIN is 0, so a player whose state was never set reads as not logged in.
	/// </summary>
	public const uint PLAYER_STATE_ONLINE         = 1;
	public const uint PLAYER_STATE_OFFLINE        = 2;
	public const uint PLAYER_STATE_BATTLE         = 3;
	public const uint PLAYER_STATE_ROOM			  = 4;

    // bullet type
    public const uint BULLET_TYPE_AP              = 1;  // 穿甲弹
    /// <summary>
    /// Bullet types start at 1, so a zero bullet type matches none of them.
    /// </summary>
    public const uint BULLET_TYPE_APCR            = 2;  // 超穿甲弹
    public const uint BULLET_TYPE_HE              = 3;  // 高爆弹
    public const uint BULLET_TYPE_HEAT            = 4;  // 破甲弹
    
    // resouce change
    public const uint RESOURCE_CHANGE_REPAIR      = 1;
    /// <summary>
    /// Change reasons run from 1 to 22 without gaps. Reusing a number would make two reasons
    /// indistinguishable.
    /// </summary>
    public const uint RESOURCE_CHANGE_BULLET      = 2;
    public const uint RESOURCE_CHANGE_BUY         = 3;
    public const uint RESOURCE_CHANGE_RECHARGE    = 4;
    public const uint RESOURCE_CHANGE_SUPPLYITEM  = 5;
    public const uint RESOURCE_CHANGE_MATERIAL    = 6;
    public const uint RESOURCE_CHANGE_UNLOCKTANK  = 7;
    public const uint RESOURCE_CHANGE_EXCHANGE    = 8;
    public const uint RESOURCE_CHANGE_PVP         = 9;
    public const uint RESOURCE_CHANGE_COMPONENT   = 10;
    public const uint RESOURCE_CHANGE_COATING     = 11;
    public const uint RESOURCE_CHANGE_SYSTEM      = 12;
    public const uint RESOURCE_CHANGE_CLAN        = 13;
    public const uint RESOURCE_CHANGE_MAIL        = 14;
    public const uint RESOURCE_CHANGE_SELL        = 15;
    public const uint RESOURCE_CHANGE_TASK        = 16; 
    public const uint RESOURCE_CHANGE_CONTAINER   = 17;
	public const uint RESOURCE_CHANGE_OSL   	  = 18;
    public const uint RESOURCE_CHANGE_SKILL   	  = 19;
	public const uint RESOURCE_CHANGE_EQUIP   	  = 20;
	public const uint RESOURCE_CHANGE_ACTIVE   	  = 21;
	public const uint RESOURCE_CHANGE_AD		  = 22;
    
    // map type
    public const uint MAP_TYPE_STANDARD            = 1;
    public const uint MAP_TYPE_CAPTURE             = 2;
    public const uint MAP_TYPE_ATK_DEF             = 3;
    
    // 通用资源定义
    public const uint RESOURCE_TYPE_GOLD           = 1; // 金币
    /// <summary>
    /// Resource types 1 to 5 are contiguous, while the tank entry jumps to 100.
    /// </summary>
    public const uint RESOURCE_TYPE_COIN           = 2; // 无碳钢
    public const uint RESOURCE_TYPE_GEXP           = 3; // 军官证
    public const uint RESOURCE_TYPE_VIPTIME        = 4; // vip时间
    public const uint RESOURCE_TYPE_PARKING		   = 5; // 停放位
    public const uint RESOURCE_TYPE_TANK           = 100; // 坦克资源-前端组装

    //坦克的属性
    public const uint TANK_PRO_Attack                 = 1;//攻击力                   
    /// <summary>
    /// Property IDs run from 1 to 47 without gaps, and 0 matches no property.
    /// </summary>
    public const uint TANK_PRO_Pierce                 = 2;//穿透力                   
    public const uint TANK_PRO_LoadBulletSpeed        = 3;//装弹时间                  
    public const uint TANK_PRO_LoadBulletCD           = 4;//装弹间隔                  
    public const uint TANK_PRO_LoadBulletNum          = 5;//装弹数量                  
    public const uint TANK_PRO_TurretRotateSpeed      = 6;//炮台转向角速度              
    public const uint TANK_PRO_TurretDownAngel        = 7;//炮台仰角极限                
    public const uint TANK_PRO_TurretUpAngel          = 8;//炮台俯角极限                
    public const uint TANK_PRO_Hp                     = 9;//坦克生命值               
    public const uint TANK_PRO_AC1                    = 10;//护甲值1                  
    public const uint TANK_PRO_AC2                    = 11;//护甲值2                  
    public const uint TANK_PRO_AC3                    = 12;//护甲值3                  
    public const uint TANK_PRO_AC4                    = 13;//护甲值4                  
    public const uint TANK_PRO_AC5                    = 14;//护甲值5                  
    public const uint TANK_PRO_AC6                    = 15;//护甲值6                  
    public const uint TANK_PRO_ForwardSpeed           = 16;//坦克前进速度                
    public const uint TANK_PRO_BackSpeed              = 17;//坦克后退速度                
    public const uint TANK_PRO_WheelSpeed             = 18;//坦克旋转速度                
    public const uint TANK_PRO_View                   = 19;//坦克可视半径                
    public const uint TANK_PRO_RadioDistance          = 20;//对空通讯半径                 
    public const uint TANK_PRO_AimTime                = 21;//瞄准时间                   
    public const uint TANK_PRO_OneHundredAccuracy     = 22;//百米命中率                 
    public const uint TANK_PRO_Hide                   = 23;//暴光值                    
    public const uint TANK_PRO_StartSpeed             = 24;// 坦克起步速度                 
    public const uint TANK_PRO_ClimbingAngle          = 25;// 最大爬坡角度                 
    public const uint TANK_PRO_Power                  = 26;// 动力                      
    public const uint TANK_PRO_CannonStrength         = 27;// 加农炮承受伤害量               
    public const uint TANK_PRO_TurretStrength         = 28;// 炮塔承受伤害                 
    public const uint TANK_PRO_EngineStrength         = 29;// 引擎承受伤害                 
    public const uint TANK_PRO_TrackStrength          = 30;// 路轮承受伤害                 
    public const uint TANK_PRO_GunRackStrength        = 31;// 炮弹舱承受伤害                  
    public const uint TANK_PRO_MailboxStrength        = 32;// 信箱承受伤害                 
    public const uint TANK_PRO_HitModular             = 33;// 命中判定模块                
    public const uint TANK_PRO_PilotProtect           = 34;// 坦克乘员防护值                
    public const uint TANK_PRO_FixModular             = 35;// 坦克维修修复模块               
    public const uint TANK_PRO_PilotSkill             = 36;// 坦克乘员技能(暂时)             
    public const uint TANK_PRO_GunState               = 37;// 火炮状态                  
    public const uint TANK_PRO_TurretState            = 38;// 炮塔状态                  
    public const uint TANK_PRO_GunRackState           = 39;// 炮弹架状态                 
    public const uint TANK_PRO_TrackState             = 40;// 履带状态                  
    public const uint TANK_PRO_EngineState            = 41;// 发动机状态                 
    public const uint TANK_PRO_MailboxState           = 42;// 通讯机状态                 
    public const uint TANK_PRO_PeepDoorState          = 43;// 瞭望口状态                 
    public const uint TANK_PRO_PilotCommander         = 44;// 车长                               
    public const uint TANK_PRO_PilotDriver            = 45;// 驾驶员                               
    public const uint TANK_PRO_PilotGunner            = 46;// 炮长                               
    public const uint TANK_PRO_PilotLoader            = 47;// 装填员	

    public const uint FRIEND_MAX_NUMBER           = 100; // 好友最大个数
    
    /// <summary>
    /// The win and kill boards come in pairs: all-time (0, 1) and weekly (2, 3).
    /// </summary>
    public const uint RANK_TYPE_WIN = 0;               // 总排行榜
    public const uint RANK_TYPE_KILL = 1;              // 总排行榜
    public const uint RANK_TYPE_WEEK_WIN = 2;          // 本周排行榜
    public const uint RANK_TYPE_WEEK_KILL = 3;         // 本周排行榜
    /// <summary>
    /// This equals the number of rank types, 0 through 3, so it can size a per-type array or bound
    /// a loop. It must be raised when a rank type is added.
    /// </summary>
    public const uint RANK_TYPE_MAX = 4;               // 排行榜类型数量
    
    /// <summary>
    /// 1 is the only tip type defined, so 0 matches none.
    /// </summary>
    public const uint TIPS_TYPE_MAIL = 1;  // 有新邮件
    
    // 系统错误消息定义
    public const uint MSG_CODE_SYSTEM_UNKNOWN = 100;
    /// <summary>
    /// The specific codes run from 1 to 10, while MSG_CODE_SYSTEM_UNKNOWN sits apart at 100.
    /// </summary>
    public const uint MSG_CODE_PRO_DIFF = 1;          // 坦克、车长任务等配置不一致，此时客户端主动注销
    public const uint MSG_CODE_PLAYER_NOT_EXISTS = 2; // 玩家角色不存在
    public const uint MSG_CODE_NAME_EMPTY = 3;        // 名称输入不能为空
    public const uint MSG_CODE_NAME_MAX = 4;          // 名称超出范围(5-14)
    public const uint MSG_CODE_NAME_EXISTS = 5;       // 名称重复
    public const uint MSG_CODE_NAME_DIRTYWORD = 6;    // 名称带有敏感脏字
    public const uint MSG_CODE_PLAYER_ONLINE = 7;     // 玩家在线，需要踢账号
    public const uint MSG_CODE_KICKOFF_PLAYER = 8;    // 被踢下线
    public const uint MSG_CODE_PLAYER_POOL_EMPTY = 9; // 服务器内存池不够
    public const uint MSG_CODE_NEED_RELOGIN = 10;      // 提示重登录
    
    // 军团职位定义
    public const uint CLANS_POS_SERGEANT     = 1; // 中士
    public const uint CLANS_POS_ZHONGSHI     = 2; // 士官
    public const uint CLANS_POS_XIASHI       = 3; // 下士
    public const uint CLANS_POS_LIEBING      = 4; // 列兵
}
