using UnityEngine;
using System.Net.Sockets;


//消息ID一共两字节［2，253］
public enum ProtoVersion
{
	/// <summary>
	/// Kept as its own enum rather than a MessageID member; its value is well outside the ID range
	/// used for messages.
	/// </summary>
	ProtoVersion_ID         = 2055,
}

/// <summary>
/// Underlying type is short, so every ID must stay within the 16-bit signed range; the values here
/// run from 130 up to 255.
/// </summary>
public enum MessageID : short
{

	ID_PLAYER_CHAT = 130,		//照抄现在用的，玩家聊天
	ID_NEED_CRC_BEGIN = 131,	//不知道啥用
	ID_PLAYER_STOP = 132,		//玩家停下的消息，然后只需要前端双向同步的位置朝向，等人来看
	ID_PLAYER_HURT = 133,
	ID_PLAYER_HURT_RSP = 134,
	ID_PLAYER_DEAD = 135,
	ID_PLAYER_DEAD_RSP = 136,
	ID_PLAYER_REVIVE = 137,
	ID_PLAYER_REVIVE_RSP = 138,
	ID_PLAYER_FIRE = 139,
	ID_PLAYER_FIRE_RSP = 140,
	ID_PLAYER_BULLET_NUM_RSP = 141,
	ID_PLAYER_ATTACK = 142,
	ID_PLAYER_ATTACK_RSP = 143,
	ID_BATTLE_MONSTER_DROP = 144,
	ID_BATTLE_PICKUP_ITEM = 145,
	ID_BATTLE_PICKUP_ITEM_RSP = 146,
	ID_BATTLE_DROP_RSP = 147,
	
	/////////move//////////
	ID_PLAYER_POSITION_SYNC = 148,							//玩家位置同步
	ID_PLAYER_POSITION_SYNC_RSP = 149,
	ID_PLAYER_SKILL_ALARM = 150,							//个人预警
	ID_PLAYER_SKILL_ALARM_RSP = 151,						//全军预警
	ID_PLAYER_SKILL_BREAK_RSP = 152,						//技能中断（急停）
	ID_PLAYER_SKILL = 153,									// 玩家技能  
	ID_PLAYER_SKILL_RSP = 154,								//技能效果
	ID_SKILL_DAMAGE_RSP = 155,								//技能伤害
	ID_AI_SPAWN_RSP = 156,									//生怪
	ID_AI_MOVE_RSP = 157,									//怪物移动
	ID_AI_MONSTER_ACT_RSP = 158,							//怪物旋转
	ID_AI_ATTACK_RSP = 159,									//ai攻击
	
	ID_PLAYER_BUFF_ATTR_RSP = 160,							//战斗中玩家属性变化// 注释将此项json放入玩家移动协议中
	ID_PLAYER_CHANGE_TANK = 161,							//请求更换坦克
	ID_PLAYER_CHANGE_TANK_RSP = 162,
	ID_GAME_LOADCOMPLETE = 163,								//游戏加载完成
	ID_GAME_TIME_START_RSP = 164,							//携带游戏倒计时
	ID_PLAYER_TIMESTAMP = 165,								//时间戳同步
	ID_PLAYER_TIMESTAMP_RSP = 166,
	ID_PLAYER_EXIT_INSTANCE = 167,							//退出副本
	ID_PLAYER_EXIT_INSTANCE_RSP = 168,
	ID_BATTLE_SCORE = 169,									//战斗分数信息   注释此项json放入玩家移动协议中
	ID_LOBBY_ROOM_ENTERINFO_RSP = 170,						//走这里面携带进入房间的攻击，击杀并返回给client
	ID_TRAP_ENTER = 171,									//进入陷阱
	ID_TRAP_LEAVE = 172,									//离开陷阱
	ID_PLAYER_ATTR_CHANGE_RSP = 173,						//戴了装备
	ID_BATTLE_OBJECT_CREATE_RSP = 174,						//其他物件创建
	ID_BATTLE_MOVE_RSP = 175,								//其他物件移动
	ID_BATTLE_POS_RSP = 176,								//其他物体同步pos
	ID_BATTLESERVER_END = 177,								//战斗结束，进loginserver
	
	///////////robot/////////
	ID_PLAYER_GET_USERID = 178,								//登陆
	ID_PLAYER_GET_USERID_RSP = 179,
	ID_PLAYER_DISCONNECT = 180,								//离开房间  (len=0)
	
	/////////logic start/////////
	ID_LOBBY_LINE = 181,									//战网线路选择
	ID_LOBBY_LINE_RSP = 182,
	ID_LOBBY_ROOM = 183,									//房间列表
	ID_LOBBY_ROOM_RSP = 184,
	ID_LOBBY_CREATE_ROOM = 185,								//创建房间
	ID_LOBBY_CREATE_ROOM_RSP = 186,
	ID_LOBBY_ROOM_QUICK_JOIN = 187,							//快速加入房间
	ID_LOBBY_ROOM_QUICK_JOIN_RSP = 188,
	ID_LOBBY_ROOM_JOIN = 189,								//加入房间
	ID_LOBBY_ROOM_JOIN_RSP = 190,
	ID_LOBBY_ROOM_CHANGE_TANK_RSP = 191,
	ID_LOBBY_ROOM_INVITE = 192,								//邀请
	ID_LOBBY_ROOM_INVITE_RSP = 193,
	ID_LOBBY_ROOM_EXIT = 194,								//退出房间请求
	ID_LOBBY_ROOM_EXIT_RSP = 195,							//退出房间响应
	ID_LOBBY_ROOM_CHANGE = 196,								//房间改变信息，前端提示的
	ID_LOBBY_ROOM_CHANGE_RSP = 197,
	ID_LOBBY_ROOM_READY = 198,								//准备状态切换
	ID_LOBBY_ROOM_READY_RSP = 199,
	ID_LOBBY_ROOM_START = 200,								//开始游戏
	
	ID_GAME_FINSIHED_RSP = 201,								//游戏结束
	
	/////////login/////////
	ID_PLAYER_LOGIN = 202,									//登录
	ID_PLAYER_CREATE_ROLE = 203,							//创建角色
	ID_PLAYER_LOGIN_FINISHED_RSP = 204,						//登录完成
	ID_PLAYER_REPEATED_LOGIN_RSP = 205,						//重复登录
	ID_PLAYER_DETAIL_INFO_RSP = 206,						//详细信息
	ID_PLAYER_LOGINOUT = 207,								//登出
	ID_PLAYER_LOGINOUT_RSP = 208,							//登出的结果
	
	////////pve/////////
	ID_PLAYER_PVE_LEVELINFOS = 209,							//请求记录
	ID_PLAYER_PVE_LEVELINFOS_RSP = 210,						//回复记录
	ID_PLAYER_PVE_START = 211,								//pve开始
	ID_PLAYER_PVE_START_RSP = 212,							//每个玩家回复
	ID_PLAYER_PVE_RESULT = 213,								//pve结果
	ID_PLAYER_PVE_RESULT_RSP = 214,							//结果记录（可以是没有）
	
	ID_PLAYER_INFO_CHANGE_RSP = 215,							//玩家信息变化和血量
	
	//////////////////////////////////////////////////////////////以上二进制协议////////////////////////////
	//////////////////////////////////////////////////////////////分隔符///////////////////////////////////

	ID_WAREHOUSE_TANK_LIST = 216,							//仓库坦克列表
	ID_WAREHOUSE_TANK_LIST_RSP = 217,
	ID_WAREHOUSE_TANK_DETAIL_INFO = 218,						//详细信息
	ID_WAREHOUSE_TANK_DETAIL_INFO_RSP = 219,
	ID_WAREHOUSE_TANK_ADD_EXP = 220,							//加经验
	ID_WAREHOUSE_TANK_ADD_EXP_RSP = 221,
	ID_WAREHOUSE_TANK_RANK_UP = 222,							//升级
	ID_WAREHOUSE_TANK_RANK_UP_RSP = 223,
	ID_WAREHOUSE_TANK_EQUIP_LVLUP = 224,						//升级部件
	ID_WAREHOUSE_TANK_EQUIP_LVLUP_RSP = 225,
	ID_ITEM_LIST = 226,										//道具
	ID_ITEM_LIST_RSP = 227,
	ID_BATTLE_SCORE_RSP = 228,								//* total, killnum, breaknum, }
	ID_PVP_BATTLE_CHAOS_FINISHED_RSP = 229,					//平台战胜利返回页面
	ID_PLAYER_ACTIVE = 230,									//活动参与
	ID_GM_MSG = 231,											//GM Message
	ID_MAIL_NEW_COMING_RSP = 232,							//需要显示的新邮件提醒 不是什么邮件系统都用的
	ID_BATLLESERVER_IP_RSP = 233,							//战斗服务器IP
	ID_BATTLE_TO_LOGIC_INIT = 234,							//战斗通知逻辑服初始化完成
	ID_LOGIC_TO_BATTLE_INIT_FINISHED = 235,					//逻辑服通知战斗服初始化完成
	ID_LOGIC_TO_BATTLE_START = 236,							//逻辑服通知战斗服战斗开始
	ID_BATTLE_TO_LOGIC_FINISHED = 237,						//战斗通知逻辑服战斗结束
	ID_LOGIC_TO_BATTLE_EXIT_BATTLE = 238,					//逻辑服通知战斗服退出战斗
	ID_BATTLE_TO_LOGIC_PLAYER_REVIVE = 239,					//战斗服通知逻辑服玩家复活
	ID_BATTLE_TO_LOGIC_LOAD_COMPLETE = 240,					//战斗服通知逻辑服玩家加载完成
	ID_ERROR_RSP = 241,										//操作失败统一返回信息
	ID_BATTLE_TO_LOGIC_PLAYER_STATE = 242,					//战斗通知逻辑服玩家战斗状态调整 0-退出战斗 1-已准备 2-正在战斗
	ID_BATTLE_TO_LOGIC_PPVE_FINISH = 243,					//战斗通知逻辑服PPVE结果
	ID_BATTLE_TO_LOGIC_SINGLE_PVE_FINISH = 244,				//战斗通知逻辑服Single PVE结果
	/// <summary>
	/// IDs 245 to 248 and 253 to 254 are left unassigned in this enum.
	/// </summary>
	ID_MULTI_COMMAND = 249,									//一个包里装了一个协议，现在用再扩展
	ID_PROTOBUF_MSG = 250,									//protobuf消息包，可以是sub ID 但是目前没用
	ID_GAMESERVER_RSP = 251,									//组播对象ID
	ID_RECONNECT_SET_IP = 252,								//断线重新连接
	/// <summary>
	/// Sits at the top of a one-byte range; nothing in this enum is numbered above it.
	/// </summary>
	ID_SUBMSG_BEGIN = 255,									//没啥用
}

//二级消息ID一个字节长
public enum SubMessageID : short
{
	/// <summary>
	/// Values after this one are implicit and count up by one from 0, so inserting or removing any
	/// member shifts every later sub ID and breaks agreement with the servers.
	/// </summary>
	SUB_ID_LOG_OUT = 0,						 ////玩家退出游戏
	SUB_ID_LOG_OUT_RSP,						 ////玩家退出游戏
	SUB_ID_PAIL_LIST_RSP,						////象形天坑
	SUB_ID_PAIL_HIT,							////击中象形天坑
	SUB_ID_PAIL_HIT_RSP,						
	SUB_ID_TORNADO_EFFECT,					////龙卷风技能
	SUB_ID_TORNADO_EFFECT_RSP,
	SUB_ID_SYNC_PLAYER_LOAD,					//将自己的LOAD状态同步到其他玩家
	SUB_ID_SYNC_PLAYER_LOAD_RSP,
	SUB_ID_BATTLE_GET_BATTLEINFO,			//客户端主动获取战斗信息，用于重连
	SUB_ID_BATTLESERVER_END,					// 战斗结束
	SUB_ID_ITEM_USE,							// 物品使用
	SUB_ID_ITEM_USE_RSP,
	SUB_ID_ITEM_SELL,						//物品出售
	SUB_ID_ITEM_SELL_RSP,
	SUB_ID_PILOT_LIST,						//人物列表
	SUB_ID_PILOT_LIST_RSP,
	SUB_ID_PILOT_DETAIL_INFO,				//请求人物详细信息
	SUB_ID_PILOT_DETAIL_INFO_RSP,
	SUB_ID_PILOT_ADD_EXP,						////人物加经验
	SUB_ID_PILOT_ADD_EXP_RSP,
	SUB_ID_PILOT_RANK_UP,					//人物升级
	SUB_ID_PILOT_RANK_UP_RSP,
	SUB_ID_PILOT_MAJOR_LVLUP,				//技能升级
	SUB_ID_PILOT_MAJOR_LVLUP_RSP,
	SUB_ID_EXCHANGE,							////兑换装备
	SUB_ID_EXCHANGE_RSP,						////兑换装备
	SUB_ID_TANK_SETTING,						////装备方案
	SUB_ID_TANK_SETTING_RSP,
	SUB_ID_TANK_SETTING_UNLOCK_SOCKET, 		////解锁插座
	SUB_ID_TANK_SETTING_UNLOCK_SOCKET_RSP,
	SUB_ID_NOTIFY_MESSAGE_RSP,
	SUB_ID_CHAT,								////聊天消息
	SUB_ID_CHAT_RSP,
	SUB_ID_LOBBY_EXIT,						//退出战网，再进入别的房间什么的  len=0
	SUB_ID_EMOTION,							//表情
	SUB_ID_EMOTION_RSP,
	/////////////////////以上应用了protobuf部分，cs角色管理，game server内所有角色发送///////////////////
	SUB_ID_TASK_LIST,						//任务列表
	SUB_ID_TASK_LIST_RSP,
	SUB_ID_TASK_GET,							////获取任务
	SUB_ID_TASK_GET_RSP,
	SUB_ID_TASK_FINISHED_RSP,				////任务进度
	SUB_ID_ACTIVE_REWARD,					//活动奖励，比如首充的那些奖励，玩家做的记录
	SUB_ID_ACTIVE_REWARD_RSP,
	SUB_ID_ACTIVE_GOTTEN_RSP,				//返回已经拿过的奖励，配置的玩法
	SUB_ID_PLAYER_PPVE_TASK_COMPLETE_RSP,		////P-PVE任务完成进度#local  wantedGettedReward = { {taskID, grid}, {taskID, grid}, }
	SUB_ID_PLAYER_PPVE_TASK_LIST_RSP,		 //玩家道馆任务清单//
	SUB_ID_PLAYER_PPVE_MATCH,				//只是发牌子#1:PPVE挑战,2:PPVE售票#选择之后第一次匹配的时候_1挑战  _2售票 不扣物资 #之后都_0 扣物资  // #PPVE挑战 #PPVE售票
	SUB_ID_TEST_BOSS_SKILL_RSP,
	SUB_ID_PROFESSOR_LIST,
	SUB_ID_PROFESSOR_LIST_RSP,
	SUB_ID_FRIEND_GET_FRIENDS_LIST,			//获取好友列表
	SUB_ID_FRIEND_GET_FRIENDS_LIST_RSP,
	SUB_ID_FRIEND_GET_FRIENDSREQ_LIST,		//请求列表
	SUB_ID_FRIEND_GET_FRIENDSREQ_LIST_RSP,
	SUB_ID_FRIEND_ADD,						//好友添加同意
	SUB_ID_FRIEND_ADD_RSP,
	SUB_ID_FRIEND_REQUEST,					//请求添加好友
	SUB_ID_FRIEND_REQUEST_RSP,
	SUB_ID_FRIEND_DELETE,					//删除好友
	SUB_ID_FRIEND_DELETE_RSP,
	SUB_ID_FRIEND_MODIFY_LINESTATUS_RSP,		//修改好友信息，更新好友
	SUB_ID_FRIEND_MODIFY_LEVEL_RSP,
	SUB_ID_FRIEND_MODIFY_ICON_RSP,
	SUB_ID_FRIEND_BATCH_ADD,					//添加好友  发现
	SUB_ID_FRIEND_BATCH_ADD_RSP,
	SUB_ID_WAREHOUSE_TANK_STAR_UP,			//战车升星
	SUB_ID_WAREHOUSE_TANK_STAR_UP_RSP,
	SUB_ID_ACTIVE_PILOT,
	SUB_ID_WAREHOUSE_TANK_SKILL_RESET,		 //单个车技能清零
	SUB_ID_WAREHOUSE_TANK_SKILL_RESET_RSP,
	SUB_ID_WAREHOUSE_TACTIC_PAGE,			//战术页
	SUB_ID_WAREHOUSE_TACTIC_PAGE_RSP,
	SUB_ID_WAREHOUSE_TACTIC_PAGE_LSIT,		 //战术页（战斗中的车）
	SUB_ID_WAREHOUSE_TACTIC_PAGE_LSIT_RSP,
	SUB_ID_WAREHOUSE_TACTIC_UP_RUNE,			//镶嵌符文
	SUB_ID_WAREHOUSE_TACTIC_UP_RUNE_RSP,
	SUB_ID_WAREHOUSE_TACTIC_DOWN_RUNE,		//取消镶嵌
	SUB_ID_WAREHOUSE_TACTIC_DOWN_RUNE_RSP,
	SUB_ID_WAREHOUSE_TACTIC_UNLOCK_SOCKET,	////解锁插座
	SUB_ID_WAREHOUSE_TACTIC_UNLOCK_SOCKET_RSP,
	SUB_ID_WAREHOUSE_TACTIC_SET_NAME,		//修改战术页名
	SUB_ID_WAREHOUSE_TACTIC_SET_NAME_RSP,
	SUB_ID_WAREHOUSE_TACTIC_DOWN_ALL_RUNE,	 //取消镶嵌#应该是另一种取消方式，没有搜索到
	SUB_ID_WAREHOUSE_TACTIC_DOWN_ALL_RUNE_RSP,
	SUB_ID_WAREHOUSE_TACTIC_DECOMPOSE,		//分解符文
	SUB_ID_WAREHOUSE_TACTIC_DECOMPOSE_RSP,
	SUB_ID_WAREHOUSE_TACTIC_COMPOSE,			////符文合成
	SUB_ID_WAREHOUSE_TACTIC_COMPOSE_RSP,		////符文合成 扣除材料？和得到一个合成品
	
	SUB_ID_OPEN_FUNCTION_RSP,
	SUB_ID_CONSUME,							////消耗金币
	SUB_ID_CONSUME_RSP,
	SUB_ID_TUTORIAL_MODIFY,					//修改教程完成
	SUB_ID_TUTORIAL_RSP,
	SUB_ID_TUTORIAL_IGNORE,					////忽略教程
	
	SUB_ID_WAREHOUSE_TANK_SPLIT,				////战车分解
	SUB_ID_WAREHOUSE_TANK_SPLIT_RSP,
	SUB_ID_PLAYER_SELECT_HEAD,				////选择头像
	SUB_ID_PLAYER_SELECT_HEAD_RSP,
	SUB_ID_PPVE_TEAM_OVER_RSP,				//其他玩家战斗结束返回数据 有输赢评分和击杀卡车   玩家动态call
	SUB_ID_PLAYER_ELO_MATCH,					////匹配模式
	SUB_ID_PLAYER_ELO_MATCH_RSP,
	SUB_ID_PLAYER_ELO_MATCH_CANCEL,			 //判断是有票PPVE挑战  0没票	！！！不用了
	SUB_ID_PLAYER_ELO_MATCH_CANCEL_RSP,		//！！！不用了
	SUB_ID_PLAYER_ELO_MATCH_LOCK_RSP,
	SUB_ID_PLAYER_ELO_MATCH_RESETROOM_RSP,
	SUB_ID_ASK_PLAYER_INFO,					////其他人信息
	SUB_ID_ASK_PLAYER_INFO_RSP,
	SUB_ID_ASK_PLAYER_RECORD,				//其他人战绩
	SUB_ID_ASK_PLAYER_RECORD_RSP,
	SUB_ID_BATTLE_CAPTURE_FLAG_SCORE_RSP,
	SUB_ID_BATTLE_KILL_PEOPLE_RSP,
	SUB_ID_PLAYER_PASSIVE_SKILL_RSP,			//从start传进游戏里信息：主坦克id 和 它的两个预设技能（镜面装甲 燃烧弹）	携带传递--仓库中保存数据
	//任务随着道具信息携带、按照战网带回逻辑、又带进战网，聊天系统可能也是任务的扩展
	SUB_ID_USESKILL_RSP,						////技能使用

	SUB_ID_PPVE_CHALLENGE_RESULT_RSP,		
}
/// <summary>
/// Explicit values 0 to 3 make the direction fit in two bits.
/// </summary>
public enum PlayerDir
{
	forward = 0,
	backward = 1,
	left = 2,
	right = 3
}
public enum TankEffectType
{
	attack,
	hit,
	attackSmoke,
	miss,
	dead,
  /// <summary>
  /// Members are implicitly numbered 0 to 5 in declaration order.
  /// </summary>
  hitGround
}

public enum RoomType
{
	RoomType_None = 0,
	RoomType_Match = 1,
	RoomType_Training = 2,
}
public enum MailType
{
	MailType_Unknown = 0,
	MailType_System = 1,
	MailType_Reward = 2,
	/// <summary>
	/// Upper bound marker at 255, which fits in one byte.
	/// </summary>
	MailType_Max = 255,
}

public enum MailMsgID
{
	ID_MAIL_GET_ALL = 1,					//请求所有邮件
	ID_MAIL_GET_ALL_RSP = 5,				//请求所有邮件
	ID_MAIL_READ = 2,						//阅读邮件
	ID_MAIL_GOT = 3,						//领取邮件附件
	ID_MAIL_DELETE = 4,						//删除邮件
	ID_MAIL_GET_ALL_BY_ONE_KEY = 6,			//一键领取
	
	ID_EXCHANGE				= 7,				//兑换券
	/// <summary>
	/// Uses 255, the same value as MailType_Max, so a byte holding 255 means different things
	/// depending on which enum it is read as.
	/// </summary>
	ID_RETURN_RESULT_RSP	= 255,				// 操作失败统一返回信息
}
public enum MailStatus
{
	MailStatus_Unread = 0,
	MailStatus_Read = 1,
	MailStatus_Got = 2,
	MailStatus_Delete = 3,
}
public enum KillPeopleType
{
	KILL_PEOPLE_TYPE_NONE = 0,						///< 无击杀
	KILL_PEOPLE_TYPE_COMMON = 1,						///< 普通击杀
	KILL_PEOPLE_TYPE_REVENGE = 2,					///< 复仇击杀
	KILL_PEOPLE_TYPE_FIRST = 3,						///< 一血击杀
}
public enum PilotDetailChange
{
	PilotDetailChangeInit = 0,
	PilotDetailChangeTempId = 1,
	PilotDetailChangeRank = 2,
	PilotDetailChangeLvl = 3,
	PilotDetailChangeExp = 4,
	PilotDetailChangeMajor = 5,
	PilotDetailChangeActiveSkill = 6,
	PilotDetailChangePassiveSkill = 7,
}
public enum TankDetailChange
{
	TankDetailChangeInit = 0,
	TankDetailChangeTempId = 1,
	TankDetailChangeRank = 2,
	TankDetailChangeLvl = 3,
	TankDetailChangeExp = 4,
	TankDetailChangeEquip = 5,
}
public enum TRoomChangeKey
{
	CHANGE_MAP = 0,		// szMap changed
	CHANGE_PLAYER_NUM = 1,        // wPlayerNum changed
	CHANGE_OWNER = 2,         // dwRoomOwner changed
	CHANGE_PASSWARD = 3,         // szPasswd changed
	CHANGE_SIDE = 4,         // nAllifeType changed
}
public enum TankAttrEnum
{
	/// <summary>
	/// Numbering is explicit and contiguous from 0 to 31, so an attribute can be looked up by its
	/// integer index.
	/// </summary>
	TANK_PRO_NONE = 0,					///< 无
	TANK_PRO_Attack = 1,                   ///< "FireMin"
	TANK_PRO_Pierce = 2,                   ///< "Armor"
	TANK_PRO_LoadBulletSpeed = 3,          ///< "LoadBulletSpeed"
	TANK_PRO_LoadBulletCD = 4,          ///< 装载子弹速度
	TANK_PRO_LoadBulletNum = 5,          ///< 弹舱容量
	TANK_PRO_TurretRotateSpeed = 6,          ///< 炮塔转速
	TANK_PRO_TurretDownAngel = 7,          ///< 炮管压制度
	TANK_PRO_TurretUpAngel = 8,          ///< 炮管身位
	TANK_PRO_Hp = 9,          ///< 生命值
	///< 0 -- 堪用 1 -- 功能受损 2 -- 机能紊乱 3 -- 完全瘫痪
	TANK_PRO_AC1 = 10,          ///< AC-1 moveAC 转向
	TANK_PRO_AC2 = 11,          ///< AC-2 停车制动
	TANK_PRO_AC3 = 12,          ///< AC-3 炮管方向
	TANK_PRO_AC4 = 13,          ///< AC-4 瞄准镜               数值0 - 1过滤镜  1水滴
	TANK_PRO_AC5 = 14,          ///< AC-5 火炮控制             电炮还是气炮
	TANK_PRO_AC6 = 15,          ///< AC-6 鳍翅还是履带游动

	//这里有很多不知道干什么的
	TANK_PRO_ForwardSpeed = 16,          ///< 前进速度
	TANK_PRO_BackSpeed = 17,          ///< 后退速度
	TANK_PRO_WheelSpeed = 18,          ///< 轮盘转速
	TANK_PRO_View = 19,          ///< 炮塔视野
	TANK_PRO_RadioDistance = 20,          ///< 无线电距离
	TANK_PRO_AimTime = 21,          ///< 开镜时间
	TANK_PRO_OneHundredAccuracy = 22,          ///< 百米精度
	TANK_PRO_Hide = 23,          ///< 潜行
	TANK_PRO_StartSpeed = 24,          ///< 蓄力速度
	TANK_PRO_ClimbingAngle = 25,          ///< 爬坡角
	TANK_PRO_CannonStrength = 26,          ///< 火炮强度
	TANK_PRO_TurretStrength = 27,          ///< 炮塔强度
	TANK_PRO_EngineStrength = 28,          ///< 引擎强度
	TANK_PRO_TrackStrength = 29,          ///< 履带强度
	TANK_PRO_POWER = 30,          ///< Power
	TANK_PRO_LayoutEffic = 31,          ///< LayoutEffic

}


public enum NavigationObjType
{
	none = 0,
	highTerrain = 1,
	block = 2,
	edge = 3
}
public enum RedPointModule
{
	none = 0,
	mail = 1,
	tankResearch = 2,
	tankEquipUpgrade = 3,
	task = 4,
	worldChat = 5,
	friend = 6,
	openBox = 7,
	activity=8,
	sevenDay=9,
	clan_setting=10,
	clan_member=11,
	clan_apply=12,
	clan_detail=13,
	clan_buyhead=14,
	ads = 15
}
public enum NewsType
{
	SystemMessage = 0,
	BattleResult = 1,
	Email = 2,
	ResourcesMessage = 3
}
public enum SpriteKey
{
	/// <summary>
	/// Values run contiguously from 0 to 31, so they can index a sprite array of length 32.
	/// </summary>
	resource_gold = 0,              // 金币
	resource_coin = 1,              // 钻石
	resource_vip = 2,               // vip经验
	resource_globalExp = 3,         // 全局经验
	resource_driverExp = 4,         // 车长经验
	resource_Exp = 5,               // 主炮手经验
	tankType_LT = 6,                // 轻型坦克
	tankType_MT = 7,                // 中型坦克
	tankType_HT = 8,                // 重型坦克
	tankType_goldLT = 9,       // 金光轻型坦克
	tankType_goldMT = 10,      // 金光中型坦克
	/// <summary>
	/// The member name is spelled glod, not gold; code that maps sprites by enum name must use it
	/// exactly as written.
	/// </summary>
	tankType_glodHT = 11,      // 金光重型坦克
	tankType_eliteLT = 12,     // 精英轻型坦克
	tankType_eliteMT = 13,     // 精英中型坦克
	tankType_eliteHT = 14,     // 精英重型坦克
	battle_peneration = 15,         // 穿深
	battle_brokenTrack = 16,        // 断履带
	battle_onFire = 17,             // 着火
	miniMap_home1 = 18,             // 攻方交火点
	miniMap_home2 = 19,             // 守方交火点
	miniMap_flag = 20,              // 红旗
	bullet_ap = 21,                 // AP型号子弹
	bullet_apcr = 22,               // APCR型号子弹
	bullet_he = 23,                 // HE型号子弹
	bullet_heat = 24,               // HEAT型号子弹
	friend_stateStranger = 25,      // 陌生置灰
	friend_stateFriend = 26,        // 是好友
	friend_stateOneway = 27,        // 已发起请求
	country_ussr = 28,
	country_uk = 29,
	country_us = 30,
	country_de = 31
}


public struct PriceInfo
{
	public string id;
	public string price;
	public string title;
}

public enum PvEModeType
{
	PvEMode_Normal = 0,
	PvEMode_EndLess = 1,
	PvEMode_Boss = 2,
}
