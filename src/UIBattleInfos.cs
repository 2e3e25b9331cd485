/*
 * Routes battle messages to three message panels. While enabled it subscribes to notify,
 * quick-talk and hurt-tip responses, and it unsubscribes on disable so the handlers don't outlive
 * the component. Chat lines go to chatMessage as name(tank), icon and text, plain text goes to
 * simpleMessage, and hit reports go to attackMessage.
 */
using UnityEngine;

public class UIBattleInfos : MonoBehaviour {
	public enum Type
	{
		atkResult,
		light,
		damage,
		flag,
		talk,
	}
	
	public static UIBattleInfos instance;
	public UIBattleMessageManager chatMessage;
	public UIBattleMessageManager simpleMessage;
	public UIBattleMessageManager attackMessage;
	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		Message.Proto.delegate_NotifyMessageRsp += OnRecvNotifyMessage;
		Message.Proto.delegate_BattleQuickTalkRsp += OnRecvBattleQuickTalk;
		Message.Proto.delegate_BattleHurtTipsRsp += OnRecvBattleHurtTip;
	}

	void OnDisable()
	{
		Message.Proto.delegate_NotifyMessageRsp -= OnRecvNotifyMessage;
		Message.Proto.delegate_BattleQuickTalkRsp -= OnRecvBattleQuickTalk;
		Message.Proto.delegate_BattleHurtTipsRsp -= OnRecvBattleHurtTip;
	}
	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// type is ignored, so every call becomes a simple message.
	/// </summary>
	public void Set(Type type, string str, Color color)
	{
		simpleMessage.AddSimpleMsg(str, color);
	}

	void OnRecvNotifyMessage(Message.NotifyMessageRsp p)
	{
		// Ids outside messageIds are rejected so that the array lookups below stay in range.
		if (p.messageID >= UIBattle.messageIds.Length || p.messageID < 0)
		{
			return;
		}

		// Senders that BattlePlayerManager doesn't know are dropped.
		BattlePlayer battlePlayer = BattlePlayerManager.GetPlayer((uint)p.uid);

		if (battlePlayer == null)
		{
			return;
		}

		// The local player's own lines are orange and everyone else's are green.
		Color c = p.uid == (long)TankPlayer.instance.id ? new Color(255/255f,138/255f,0/255f,1) : Color.green;
        string tipsStr = string.Format("{0}({1})", battlePlayer.playername, Table.Tank.Get(battlePlayer.tankID).Name);
		string str = UIBattle.messageIds[p.messageID];
		// The icon comes from UIBattle.messages at the same index as the text, so the two arrays
		// must line up.
		string spriteName = UIBattle.instance.messages[p.messageID].GetComponent<UISprite>().spriteName;
		chatMessage.AddSpriteChat(tipsStr, c, spriteName, c, str, c);
	}


    private void OnRecvBattleQuickTalk(Message.BattleQuickTalkRsp p)
    {
        BattlePlayer battlePlayer = BattlePlayerManager.GetPlayer((uint)p.uid);

        if (battlePlayer == null)
        {
            return;
        }

        Color c = p.uid == (long)TankPlayer.instance.id ? new Color(255 / 255f, 138 / 255f, 0 / 255f, 1) : Color.green;
        string tipsStr = string.Format("{0}({1})", battlePlayer.playername, Table.Tank.Get(battlePlayer.tankID).Name);
        string spriteName = "chezhang";
        chatMessage.AddSpriteChat(tipsStr, c, spriteName, c, p.message.ToString(), c);
    }

	private void OnRecvBattleHurtTip(Message.BattleHurtTipsRsp p)
	{
		// The three labels only change when hurt is positive; resist and assist are gated on hurt
		// too.
		if (MiniMap.instance != null)
		{
			if (p.hurt > 0) MiniMap.instance.label1.text = p.hurt.ToString();
			if (p.hurt > 0) MiniMap.instance.label2.text = p.resist.ToString();
			if (p.hurt > 0) MiniMap.instance.label3.text = p.assist.ToString();
		}

		// A uid of 0 skips the attack message.
		if (p.uid != 0)
		{
			attackMessage.AddAttackMessage((uint)p.uid, p.value, p.type);
		}
	}

    /// <summary>
    /// The line is green when the killer shares the local player's group and red otherwise. It
    /// reads killer, penetration icon, victim.
    /// </summary>
    public void kill(BattlePlayer killer, BattlePlayer dead)
    {
        Color c;
        if (killer.group == TankPlayer.instance.GetGroup())
        {
            c = Color.green;
        }
        else
        {
            c = Color.red;
        }
        string str1 = string.Format("{0}({1})", killer.playername, Table.Tank.Get(killer.tankID).Name);
        string str2 = string.Format("{0}({1})", dead.playername, Table.Tank.Get(dead.tankID).Name);
        chatMessage.AddSpriteChat(str1, c, "penetration", c, str2, c);
    }

    public void MapAreaMsg(int uid, int index)
    {
        BattlePlayer battlePlayer = BattlePlayerManager.GetPlayer((uint)uid);

        if (battlePlayer == null)
        {
            return;
        }

        Color c = uid == (long)TankPlayer.instance.id ? new Color(255 / 255f, 138 / 255f, 0 / 255f, 1) : Color.green;
        string tipsStr = string.Format("{0}({1})", battlePlayer.playername, Table.Tank.Get(battlePlayer.tankID).Name);

        // Appends the area index to the localized prefix.
        string str = string.Format("{0}{1}", Common.Localized("注意区域"), index);
        chatMessage.AddSpriteChat(tipsStr, c, "chezhang", c, str, c);
    }

    public void AddSpriteChat(string leftStr, Color leftColor, string spriteName, Color spriteColor, string rightStr, Color rightColor)
    {
        chatMessage.AddSpriteChat(leftStr, leftColor, spriteName, spriteColor, rightStr, rightColor);
    }

    public void AddSimpleMsg(string str, Color color)
    {
        simpleMessage.AddSimpleMsg(str, color);
    }
}
