/*
 * Shows a battle minimap: a map texture with an icon for each tank, flag and home markers,
 * quick-chat and area-alert icons, and pulsing markers for quick commands. Create loads the map
 * texture, places the minimap under the battle UI, places the area markers with Init and registers
 * every battle player's tank through AddTank. Awake makes this the shared instance and hooks up
 * the event, network and click handlers; OnDestroy removes the event and network handlers.
 * LateUpdate maps tracked tank world positions into map coordinates on a timer and counts down the
 * quick-command markers every frame. All per-tank state lives in playerList, keyed by player id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DortaLix;

public class MiniMap : MonoBehaviour
{
	/// <summary>
	/// Holds the icons for one tracked tank. The generated prefab must have a "View" child and a
	/// "sprite" child, and "sprite" must have "self", "msgIcon" and "lightIcon" children, or
	/// FindChild returns null and the constructor throws.
	/// </summary>
	public class MiniMapPlayer
	{
		public Transform transform;
		public UISprite ui;
		public UISprite view;
		public UISprite msgIcon;
		public UISprite lightIcon;
		public TankBase tank;
		
		public bool show = true;


		public MiniMapPlayer(Transform t, GameObject g)
		{
			view = g.transform.FindChild("View").gameObject.GetComponent<UISprite>();
            tank = t.GetComponent<TankBase>();
            transform = t;
			ui = g.transform.FindChild("sprite").GetComponent<UISprite>();
            // The view cone and the "self" marker are shown only for the local player's tank. The
            // message and light icons start hidden.
            view.gameObject.SetActive(tank.isPlayer);
            ui.transform.FindChild("self").gameObject.SetActive(tank.isPlayer);
			msgIcon = ui.transform.FindChild("msgIcon").GetComponent<UISprite>();
			msgIcon.gameObject.SetActive(false);
			
			lightIcon = ui.transform.FindChild("lightIcon").GetComponent<UISprite>();
			lightIcon.gameObject.SetActive(false);
			
		}
		
		public void OpenBystanderView()
		{
			view.gameObject.SetActive(true);
		}
		
		public void CloseBystanderView()
		{
			view.gameObject.SetActive(false);
		}
	}

    public static MiniMap instance = null;
    private bool smallMinimap = true;
    private TweenScale tScale;
    private TweenPosition tPosition;
    private UIRoot uiRoot = null;

    protected Vector3 playerPos;
    protected Vector3 initalOffset;
    protected UITexture mapTexture;
	
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;

	public UISprite flagSprite;
	private List<UISprite> flagList = new List<UISprite>();

	public UISprite lamp;
	public UIGrid areaGrid;
	public UISprite areaIcon;
	private List<GameObject> areaItem = new List<GameObject>();

    GameObject _PlayerTankSprite = null;


    /// <summary>
    /// 快捷指令光圈
    /// </summary>
    List<QuickCommandBright> cmdBrights = null;
    MiniMapPlayer currentHighLight;

    float NextSendQuickMapPosTime = 0f;

    /// <summary>
    /// Keyed by GetPlayerID. AddPlayer adds entries, RemoveTank removes them, and LateUpdate and
    /// the event handlers look tanks up here.
    /// </summary>
    public Dictionary<uint, MiniMap.MiniMapPlayer> playerList = new Dictionary<uint, MiniMap.MiniMapPlayer>();

    public enum FlagType
    {
        None = 0,
        Enemy = 1,
        Friend = 2
    }

    public uint mapSize = 0;
    
    public void ShowPlayer(uint id, bool b)
	{
		if(playerList.ContainsKey(id))
		{
			// Uses alpha rather than SetActive, so a hidden icon keeps its position updates and
			// stays in playerList.
			playerList[id].ui.alpha = b ? 1 : 0;
		}

	}

    /// <summary>
    /// Drops the previous highlight to depth 1 and raises the new one to depth 100 so it draws on
    /// top. The local player's view cone is never closed or opened here because the constructor
    /// already keeps it visible. An unknown id leaves currentHighLight null.
    /// </summary>
    public void SetHightLight(uint id)
	{
        if (currentHighLight != null)
        {
            currentHighLight.ui.depth = 1;
            if(TankPlayer.instance.id != id) {  currentHighLight.CloseBystanderView(); }
		}

		if(playerList.TryGetValue(id,out currentHighLight))
		{
			currentHighLight.ui.depth = 100;
			if(TankPlayer.instance.id != id) currentHighLight.OpenBystanderView();
		}


	}
    public MiniMapPlayer FindPlayer(uint id)
    {
        if (playerList.ContainsKey(id)) return playerList[id];
        return null;
    }

    #region 外部生成缓慢的函数

    /// <summary>
    /// create minimap
    /// </summary>
    public static void Create(string mapName, uint size)
    {
        UICamera uiCamera = SystemLoader.uiCamera;
       

        // If no texture loads, including when mapName is empty, Create returns here and the
        // generated object is never sized, parented or given tanks.
        GameObject miniMap = Common.GenerateResource("MiniMap/Minimap", ObjectState.State.Normal);
        Util.LogWarning("create minimap = " + mapName + " size="+size);
        Object texture = null;

        if (mapName != string.Empty)
        {
            texture = Common.LoadResource("MiniMap/" + mapName, instance);
        }

        if (texture == null) return;

        MiniMap map = miniMap.GetComponent<MiniMap>();
        map.mapSize = size;
        map.mapTexture = miniMap.transform.FindChild("map").GetComponent<UITexture>();
        map.mapTexture.mainTexture = (texture as UnityEngine.Texture);

        // The Transform.parent setter keeps world scale. The 0.7 scale set under the UI root
        // therefore becomes a matching local scale under the battle minimap holder. Position and
        // rotation are then reset locally.
        miniMap.transform.parent = uiCamera.transform.parent;

        miniMap.transform.localScale = Vector3.one * 0.7f;

        miniMap.transform.parent = UIBattle.instance.miniMap.transform;
        miniMap.transform.localPosition = Vector3.zero;
        miniMap.transform.localRotation = Quaternion.identity;

        map.Zoom();
        if (UIBattle.instance.showFlag == true)
        {
            map.Init();
        }

        // Uses instance, which Awake sets to the newest MiniMap, so the tanks go onto the object
        // generated above.
        foreach (var p in BattlePlayerManager.players.Values)
            instance.AddTank(p.playerTank);

        

    }

    #endregion

    #region build-in function

    void Awake()
	{
		instance = this;
		uiRoot = SystemLoader.uiRoot;
		smallMinimap = true;

        Singleton<EventManager>.Instance.Reg(GameEventType.PlayerDead, OnBattleEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.PlayerRevive, OnBattleEvent);

		Message.Proto.delegate_NotifyMessageRsp += OnRecvNotifyMessage;

        // Only the first nine grid cells become clickable areas. A cell's position in areaItem
        // gives the area index sent to the server.
        for (int i = 0; i < areaGrid.transform.childCount && i < 9; i++)
        {
            GameObject go = areaGrid.transform.GetChild(i).gameObject;
            areaItem.Add(go);
            UIEventListener.Get(go).onClick = OnClickSendMapAreaMessage;
        }

        areaIcon.gameObject.SetActive(false);
	}

    private void OnClickSendMapAreaMessage(GameObject go)
    {
        int index = areaItem.IndexOf(go);
        if (index == -1) return;
        // Clicks are throttled across all cells: after a send, further clicks are ignored for 4.2
        // seconds.
        if (Time.time < NextSendQuickMapPosTime) return;
        NextSendQuickMapPosTime = Time.time + 4.2f;
        Message.BattleQuickNotifyReq req = new Message.BattleQuickNotifyReq();
        req.instanceID = BattleServerInfoHandle._instanceID;
        // Area messages use ids 100 and up. For example, cell 3 sends 103, and OnRecvNotifyMessage
        // sorts ids on the same split.
        req.messageID = 100 + index;
        Common.SendNewProto(req, true, false, 254u);
    }



    private void OnRecvNotifyMessage(Message.NotifyMessageRsp p)
    {
        // Ids inside the quick-message list show that message's sprite over the sender's icon.
        // Other ids are treated as area messages.
        if (p.messageID < UIBattle.instance.messages.Count && p.messageID >= 0)
        {
            MiniMapPlayer player = FindPlayer((uint)p.uid);
            if (player == null) return;
            player.msgIcon.spriteName = UIBattle.instance.messages[p.messageID].GetComponent<UISprite>().spriteName;
            StartCoroutine(MsgTweenCountdown(player.msgIcon.gameObject, p.messageID));
        }
        else
        {
            // For example, id 103 gives areaItem index 3 and reports area 4 to MapAreaMsg, because
            // that call is 1-based.
            int index = p.messageID - 100;
            if (index < this.areaItem.Count && areaItem.Count > 0)
            {
                UIBattleInfos.instance.MapAreaMsg(p.uid, p.messageID - 99);
                StartCoroutine(AreaMsgTweenStart(areaItem[index]));
            }
        }
    }

    private IEnumerator AreaMsgTweenStart(GameObject go)
    {
        // While the area icon is still visible, a new area message changes nothing, so only the
        // first alert shows during the 1.8 second window.
        if (!areaIcon.gameObject.activeSelf)
        {
            areaIcon.gameObject.transform.localPosition = go.transform.localPosition;
            areaIcon.gameObject.SetActive(true);
            yield return new WaitForSeconds(1.8f);
            areaIcon.gameObject.SetActive(false);
        }
    }

	private IEnumerator MsgTweenCountdown(GameObject go, int messageID)
    {
        //播放快捷指令音效
        BattleSoundManager.quickChat(messageID);
        go.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        go.SetActive(false);
    }
	
	/// <summary>
	/// One cooldown shared by every player. After a light icon shows, calls for any player are
	/// ignored for 2 seconds. The cooldown is set only when the player is found.
	/// </summary>
	private static float lightTime = 0.0f;
	public static void FirstLightTweenCountdown(uint uid)
	{
		if(Time.time < lightTime) return;
		if(instance == null ) return;
		
		MiniMapPlayer player = instance.FindPlayer(uid);
		if (player == null) return;
        lightTime = Time.time + 2f;
		instance.StartCoroutine(instance.FirstLightTweenCountdown(player.lightIcon.gameObject));
    }
	
    private IEnumerator FirstLightTweenCountdown(GameObject go)
    {
		//播放第一次点灯吗音效
		BattleSoundManager.FirstLight();
		go.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        go.SetActive(false);
    }


    public void OnBattleEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.PlayerDead:
                    // Unboxing needs the exact boxed type: PlayerDead must carry an int in
                    // args[0], while PlayerRevive below must carry a uint.
                    int uid = (int)args[0];
                    TankBase tempTank = LevelManagerBase.GetPlayer((uint)uid).playerTank;
                    if (tempTank != null)
                    {
                        MiniMapPlayer tank = FindTank(tempTank.GetPlayerID());
                        if (tank != null && tank.ui != null && tank.ui.gameObject != null)
                        {
                            tank.ui.gameObject.SetActive(false);
                        }
                    }
                break;
            case GameEventType.PlayerRevive:
                TankBase t = LevelManagerBase.GetPlayer((uint)args[0]).playerTank;
                if (t != null)
                {
                    bool flag = false;
                    // Green marks the local player's group and red marks the other group, the same
                    // colours CreateTankSprite uses.
                    if (t.GetGroup() == TankPlayer.instance.GetGroup()) flag = true;
                    var temp = FindTank(t.GetPlayerID());
                    if (temp != null)
                    {
                        temp.ui.gameObject.SetActive(true);
                        if (flag)
                        {
                            // Revive shows the icon again and recolours it. Dead icons were set
                            // inactive in PlayerDead.
                            temp.ui.color = Color.green;
                        }
                        else
                        {
                            temp.ui.color = Color.red;
                        }
                    }
                }
                break;
        }
    }

    public void OnDestroy()
    {
        instance = null;
		ResManager.RemoveUser(this);
		// Removes the handlers registered in Awake. Without this, the events would keep calling
		// into a destroyed object.
		Message.Proto.delegate_NotifyMessageRsp -= OnRecvNotifyMessage;
        Singleton<EventManager>.Instance.UnReg(GameEventType.PlayerDead, OnBattleEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.PlayerRevive, OnBattleEvent);

      
    }
    void OnZoomClick(GameObject g)
    {
        Zoom();
    }
    Vector3 GetMiniMapPos()
    {
        // Anchors the map at the top-left of the design resolution, with a 230 inset when large
        // and 155 when small. For example, a 1280x720 root when small gives x = -(640 - 155 + 50)
        // = -535 and y = 360 - 105 = 255.
        if (!smallMinimap)
            return new Vector3(-(uiRoot.manualWidth / 2f - 230 + 50), uiRoot.manualHeight / 2f - 230 + 50);
        else
            return new Vector3(-(uiRoot.manualWidth / 2f - 155 + 50), uiRoot.manualHeight / 2f - 155 + 50);
    }
    public void Zoom()
    {
    }

    #endregion

    #region 手动添加/删除的函数

    private MiniMapPlayer FindTank(uint id)
    {
        if (playerList.ContainsKey(id)) return playerList[id];
        return null;
    }
    public void RemoveTank(TankBase t)
    {
        MiniMapPlayer tank = FindTank(t.GetPlayerID());
        if (tank != null)
        {
            // Destroys the icon's UISprite component, then removes the entry under the tank's
            // player id.
            Destroy(tank.ui);
            playerList.Remove(tank.tank.GetPlayerID());
        }

    }

    #endregion

    #region 手动函数



    GameObject CreateTankSprite(TankBase t, bool enemy)
    {
        GameObject tankMap = Common.GenerateResource("MiniMap/enemy", ObjectState.State.Normal);
        UISprite s = tankMap.transform.FindChild("sprite").GetComponent<UISprite>();
        // Types 1 to 3 pick a class sprite. Any other type keeps the prefab's sprite name.
        switch (t.data.Type)
        {
            case 1: s.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_LT); break;
            case 2: s.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_MT); break;
            case 3: s.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_HT); break;
        }
        if (enemy)
            s.color = Color.red;
        else
            s.color = Color.green;
        Common.SnapSpriteSize(s);
        return tankMap;
    }
    public void Init()
    {
        flagList.Clear();
        // flagSprite is only a template: it is hidden by alpha, and each area gets a visible clone
        // parented to the map texture.
        flagSprite.alpha = 0f;
        for (int i = 0; i < UIBattle.instance.areaPassList.Count; i++)
        {
            var a = Common.Instantiate<UISprite>(flagSprite);
            a.transform.parent = mapTexture.transform;
            a.alpha = 1f;
            int comp = UIBattle.instance.areaPassList[i].comp;
            Vector3 pos = ToMiniMapPos(UIBattle.instance.areaPassList[i].pos);
            a.transform.localPosition = pos;
            Table.Battlefield data = Table.Battlefield.datas[BattleServerInfoHandle.GetBattleID()];
            // Markers in the local player's group are green and the others are red. Flag points
            // are white in either case when the battlefield Type is 2. Home markers use the same
            // sprite for both sides.
            if (BattleServerInfoHandle.self.group == comp)
            {
                if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.Home1)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_home1);
                }
                else if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.Home2)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_home2);
                }
                else if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.FlagPoint)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_flag);
                    if (data.Type == 1)
                    {
                        a.color = Color.green;
                    }
                    else if (data.Type == 2)
                    {
                        a.color = Color.white;
                    }
                    else
                    {
                        a.color = Color.green;
                    }
                }
            }
            else
            {
                if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.Home1)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_home1);
                }
                else if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.Home2)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_home2);
                }
                else if (UIBattle.instance.areaPassList[i].type == LevelAreaData.Type.FlagPoint)
                {
                    a.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.miniMap_flag);
                    if (data.Type == 1)
                    {
                        a.color = Color.red;
                    }
                    else if (data.Type == 2)
                    {
                        a.color = Color.white;
                    }
                    else
                    {
                        a.color = Color.red;
                    }
                }
            }
            Common.SnapSpriteSize(a);
            a.transform.localScale = Vector3.one;
            flagList.Add(a);
        }
    }
    public void AddTank(TankBase t)
    {

        if (t == null || t.transform == null) return;

        // Stops duplicates before AddPlayer, whose Dictionary.Add would throw on a key already
        // present.
        if (FindTank(t.GetPlayerID()) != null) return;
		if(t != null && t.transform != null)
		{
            // Side is decided against BattlePlayer.self's tank, so that tank must exist before any
            // tank is added.
            if (t.GetGroup() == BattlePlayer.self.playerTank.GetGroup())
			    AddFriend(t);
			else 
			    AddEnemy(t);
	    }
    }
    void AddFriend(TankBase t)
    {
        AddPlayer(t, false);
    }
    void AddEnemy(TankBase t)
    {
        AddPlayer(t,true);
    }
    void AddPlayer(TankBase t, bool b)
    {
        GameObject g = this.CreateTankSprite(t, b);
        MiniMapPlayer mmp = new MiniMapPlayer(t.transform, g);
        playerList.Add(t.GetPlayerID(), mmp);
        Common.AddToParent(g.transform, this.transform);
        // The local player's icon starts as the highlight, which is the only entry whose icons
        // LateUpdate rotates.
        if (t.isPlayer) currentHighLight = mmp;

    }

    /// <summary>
    /// World x and z are centred on mapSize / 2, divided by mapSize and scaled to the texture
    /// width. z lands in the UI's y axis. For example, with mapSize 1000 and width 500, world (750,
    /// _, 250) gives (125, -125). pos.z keeps the scaled world z. mapSize must be non-zero, which
    /// Create normally ensures.
    /// </summary>
    Vector3 ToMiniMapPos(Vector3 position)
    {
        Vector3 pos = position;
        pos.x = position.x - (float)mapSize * 0.5f;
        pos.y = position.z - (float)mapSize * 0.5f;

        pos = pos / mapSize * mapTexture.localSize.x;
        return pos;
    }
    Vector3 ToMiniMapPos(Transform t)
    {
        return ToMiniMapPos(t.position);
    }

    #endregion

    float nextUpdateTime = 0;
    void LateUpdate()
    {
        if (Camera.main != null)
        {
            // nextUpdateTime is half a second ahead, and the check needs a further 0.5 seconds
            // past it. For example, a pass at t = 10 sets 10.5, and the next pass runs after t =
            // 11, about once a second.
            if (Time.time - nextUpdateTime > 0.5f)
            {
                nextUpdateTime = Time.time + 0.5f;
                foreach (var i in playerList.Values)
                {
                    if (i.transform != null)
                    {
                        Vector3 pos = ToMiniMapPos(i.transform);
                        if (i == currentHighLight)
                        {
                            // The view cone turns by the negative camera yaw and the tank icon by
                            // the negative tank yaw, because map z rotation runs opposite to world
                            // y rotation.
                            Vector3 angle = i.view.transform.localEulerAngles;
                            Vector3 me = Camera.main.transform.localEulerAngles;
                            angle.z = -me.y;
                            i.view.transform.localEulerAngles = angle;

                            angle = i.tank.transform.localEulerAngles;
                            angle.y = 0;
                            angle.z = -i.tank.transform.localEulerAngles.y;
                            i.ui.transform.localEulerAngles = angle;
                        }

                        i.ui.transform.localPosition = pos;
                        if (i.view != null)
                        {
                            i.view.transform.localPosition = pos;
                        }
                    }
                    else
                    {
                        // A destroyed tank loses its sprite, but its entry stays in playerList.
                        if (i.ui != null)
                            Destroy(i.ui);
                    }
                }
			}

			// The quick-command markers below are only updated while Camera.main exists, and they
			// run every frame rather than on the position timer.
			if(cmdBrights == null || cmdBrights.Count < 1) { return; }

			// Iterates backwards so that removing an expired marker does not skip the next one.
			for(int i = cmdBrights.Count - 1; i >= 0; i--)
			{
				QuickCommandBright cmd = cmdBrights[i];
				if(cmd == null) { continue; }
				
				cmd.UpdatePos(Time.deltaTime);
				
				if(cmd.remainTime <= 0)
				{
					cmdBrights.Remove(cmd);
					cmd.Destory();

				}
			}
		}
	}
		
	
	public void Show(bool b)
    {
        transform.gameObject.SetActive(b);
        if (_PlayerTankSprite != null)
        {
            _PlayerTankSprite.SetActive(b);
        }
    }

    /// <summary>
    /// 开启快捷指令显示
    /// </summary>
    public void ShowQuickCommandBright(uint _senderId)
    {
        TankBase player = LevelManagerBase.GetPlayerTank(_senderId);
        if (player == null) { return; }
        MiniMapPlayer go = this.FindTank(player.GetPlayerID());
        if (go == null) return;
        if (go.ui == null)
            return;
        // The dot is the icon's parent, the generated tank object. Markers are matched by dot, so
        // a repeat command for the same tank resets that tank's timer to 5 seconds instead of
        // adding a second marker.
        GameObject dot = go.ui.transform.parent.gameObject;
        if (cmdBrights == null) { cmdBrights = new List<QuickCommandBright>(); }
        foreach (QuickCommandBright quickCommandBright in cmdBrights)
        {
            if (quickCommandBright.dot == dot)
            {
                quickCommandBright.Renew();
                return;
            }
        }
        QuickCommandBright cmd = new QuickCommandBright(dot, this);
        cmdBrights.Add(cmd);
    }


    /// <summary>
    /// 快捷指令光圈定位
    /// </summary>
    public Vector3 CalcuQuickCommandPos(GameObject _dot)
    {
        // Converts the dot into this minimap's local space, then limits the distance from centre
        // to 250. For example, (300, 400, 0) has length 500 and becomes (150, 200, 0), which keeps
        // the marker at the rim.
        Vector3 pos = base.transform.InverseTransformPoint(_dot.transform.position);
        return Vector3.ClampMagnitude(pos, 250f);
    }

    /// <summary>
    /// One pulsing marker that follows a tank dot. The owning MiniMap removes it once remainTime
    /// reaches zero.
    /// </summary>
    class QuickCommandBright
    {
        public GameObject bright;
        public GameObject dot;
        public float remainTime = 5f;

        public QuickCommandBright(GameObject _dot,MiniMap _parent)
        {
            dot = _dot;
            bright = Common.GenerateResource("Effect/ui_biaoji_01", ObjectState.State.Normal);
            bright.transform.parent = _parent.transform;
            
        }

        public void UpdatePos(float _time)
        {
            // If the effect or the tank dot is destroyed, the timer is zeroed so LateUpdate
            // removes this marker on the same pass.
            if(bright == null || dot == null)
            {
                remainTime = 0f;
                return;
            }
            if (remainTime <= 0f) return;
            bright.transform.localPosition = MiniMap.instance.CalcuQuickCommandPos(dot);
            // Counts down by the frame time passed in from LateUpdate, so a marker lasts about 5
            // seconds after its last Renew.
            remainTime -= _time;
        }

        public void Renew()
        {
            remainTime = 5f;
        }

        public void Destory()
        {
            if (bright)
            {
                // DestroyImmediate removes the effect object within the current frame, not at the
                // end of it.
                GameObject.DestroyImmediate(bright);
            }
        }
    }
}
