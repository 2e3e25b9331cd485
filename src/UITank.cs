/*
 * Head-up overlay for one tank in battle: type and level icons, name, health bar with a trailing
 * yellow bar, damage numbers, a hit-type icon and status icons. SetTarget binds it to a TankBase
 * and picks colours by group, team and level difference. Start then parents it under one of the
 * shared panels built by CreatePanels, which must run first, and registers for the user-info
 * event. Each LateUpdate projects the tank into UI space, parks the overlay off screen when the
 * tank is behind the camera or too far to the side, and eases the trailing bar toward
 * targetPercent. Statics hold the panels and the single locked overlay.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using DortaLix;

public class UITank : MonoBehaviour
{
	/// <summary>
	/// Builds panelCount shared panels so each one holds a share of the overlays, then moves the
	/// lightened frame under the first panel, keeping its local position and resetting its scale.
	/// </summary>
	public static void CreatePanels() {
		panelList = new UIPanel[panelCount];
		
		for(int i = 0; i < panelCount; i++) {
			panelList[i] = CreatePanel(i + 1);
		}
		
		Transform lightFrame = UIBattle.instance.lightened.transform;
		
		Vector3 p = lightFrame.localPosition;
		
		lightFrame.parent = panelList[0].transform;
		
		lightFrame.transform.localPosition = p;
		lightFrame.localScale = Vector3.one;   
	}
	
	/// <summary>
	/// Panels are named with a 1-based number and share depth 10.
	/// </summary>
	static UIPanel CreatePanel(int i) {
		GameObject go = new GameObject("d_panel" + i);
        go.layer = LayerMask.NameToLayer("UI");
		UIPanel panel = go.AddComponent<UIPanel>();
        panel.depth = 10;

        Common.AddToUI(go);
        
		return panel;
	}
    [HideInInspector]
    public TankBase target;
    public UILabel hpPercent;
	public UISprite hpBarRoot;

	public UISprite midBG;
    public UILabel labelHealth;
    public UISprite spriteHealth;
    public UISprite spriteLV;
    public UISprite spriteType;
    public UISprite noPenetrate;
	public UIFont staticFont;
	public UIFont dynamicFont;
	
	private UIWidget[] widgets;
    public UIGrid stateGrid;
    public UILabel labelDamage;
    public UILabel labelName;
    private BattlePlayer player;

    public UISprite onFire;
    public UISprite onBlast;
	public UISprite onTankTrackBroken;

    private bool playerTeam;

    protected Transform uiDummy;

    private UIWidget rootWidget;
    static int panelCount = 3;
    /// <summary>
    /// These are shared by all overlays, so only one overlay shows its bar as locked at a time.
    /// </summary>
    static TankBase lockedTank = null;
    static UITank lockedOverlay = null;
    private int currentIdx = 0;
    private static UIPanel[] panelList;
    private Camera mainCamera;
    static Color green = Color.green;
    static Color red = Color.red;
    static Color yellow = Color.yellow;

    protected float targetPercent = 1;
    Color col;
    private Coroutine showHitTypeCo;
	bool isinitlabelNameInfo=false;
    public void SetLocked()
    {
        // The previously locked overlay switches back before this one shows its bar.
        if (lockedOverlay != null) lockedOverlay.ShowLocked(false);
        lockedTank = target;
        lockedOverlay = this;
        ShowLocked(true);
    }

    /// <summary>
    /// A locked overlay shows the bar and hides the percentage text; an unlocked one does the
    /// reverse.
    /// </summary>
    public void ShowLocked(bool b)
    {
        if (b)
        {
            hpBarRoot.alpha = 1;
            hpPercent.alpha = 0;
        }
        else
        {
            hpBarRoot.alpha = 0;
            hpPercent.alpha = 1;
        }
    }

    public void SetIndex(int idx, int total)
    {
        for(int i = 0; i < widgets.Length; i++)
        {
            // Shifts each depth by the change from the previous idx rather than by idx itself, so
            // repeated calls don't stack: depth 5 with idx 3 becomes 8, and a later idx 1 makes it
            // 6. This needs widgets, which Start collects.
            widgets[i].depth = widgets[i].depth - currentIdx + idx;
        }

        currentIdx = idx;
    }

    bool show = true;
    bool showText = true;
    public void Show(bool b)
    {
        // Acts only on a change of state; hiding also clears the hit-type icon.
        if(b != show) {
            show = b;
            
            if(show) {
                rootWidget.alpha = 1;
            }else{
                rootWidget.alpha = 0;
                ShowHitType(false, 0);
            }
        }
    }

    /// <summary>
    /// Keeps the root inactive for one frame, then turns it back on fully opaque.
    /// </summary>
    IEnumerator Show() {
        rootWidget.gameObject.SetActive(false);
        
        yield return null;

        rootWidget.alpha = 1;
        rootWidget.gameObject.SetActive(true);
    }

    public bool IsShow() {
        return show;
    }

    public Vector3 targetPos = Vector3.zero;
    Vector3 pos = Vector3.zero;
    Vector3 offset = Vector3.zero;
    Vector3 offScreen = new Vector3(-1000f, -1000f, -1000f);

    bool IsDigitOrNumber(string str)
    {
        // Case-insensitive match on the whole string: true only for a non-empty run of ASCII
        // letters and digits.
        if (Regex.IsMatch(str, "(?i)^[0-9a-z]+$"))
            return true;
        return false;
    }
    public void SetTarget(TankBase tb)
    {
        rootWidget = GetComponent<UIWidget>();
        target = tb;
		uiDummy = tb.transform;
				
		// Types other than 1, 2 and 3 leave the type sprite unchanged.
		switch(tb.data.Type) {
		case 1:
			spriteType.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_LT);
			break;
		case 2:
			spriteType.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_MT);
			break;
		case 3:
			spriteType.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_HT);
			break;
		}

        spriteLV.spriteName = SpriteNameHelper.GetRomaLV(tb.data.Level);

        // Same group: everything is green. Otherwise the health bar is red, and the icons and name
        // show the level difference: magenta for a higher level, orange for a lower one, red for
        // an equal one.
        if (tb.GetGroup() == BattlePlayer.self.group.ToString())
        {
            playerTeam = true;
            spriteHealth.color = green;
            spriteType.color = green;
            labelName.color = green;
            spriteLV.color = green;
            hpPercent.alpha = 1;
            hpBarRoot.alpha = 0;
        }
        else
        {
            playerTeam = false;
            int lvDiff = (int)(target.data.Level - BattlePlayer.self.playerTank.data.Level);
            Color c = red;
            if (lvDiff > 0)
            {
                c = Color.magenta;
            }

            if (lvDiff < 0)
            {
                c = new Color(1.0f, 0.65f, 0.0f);
            }
            spriteHealth.color = red;
            spriteType.color = c;
            labelName.color = c;
            spriteLV.color = c;
            hpPercent.alpha = 1;
            hpBarRoot.alpha = 0;
        }

        //交战规则（同一队伍）
        if (BattlePlayer.self.basic.team !=  BattleTournament.BattleTeamColor.BattleTeamColor_NONE
           && BattlePlayerManager.GetPlayer(tb).basic.team == BattlePlayer.self.basic.team)
        {
            // When battle teams are in use and the tank's player is on the local player's team,
            // this overrides the colours set above.
            spriteHealth.color = new Color32(220,113,34,255);
            spriteType.color = new Color32(220, 113, 34, 255);
            labelName.color = new Color32(220, 113, 34, 255);
        }

        spriteHealth.fillAmount = 1;
        midBG.color = yellow;
        midBG.fillAmount = 1;
        if (!tb.IsAlive())
        {
			// A tank that is already dead when bound keeps its current name colour for Dead to
			// dim, and starts with empty bars.
			col = labelName.color;
            midBG.fillAmount = 0;
            targetPercent = 0;
            Dead();
        }
        // The coroutine runs on the tank's behaviour, not on this overlay.
        target.StartCoroutine(Show());
    }
    

    void SetPlayerInfo(bool show) {
            if (target != null)
            {
                player = LevelManagerBase.GetPlayer(target.GetPlayerID());
                // If the player lookup fails, the name is left as it is and only health is set.
                if (player != null)
                {
                    bool b = IsDigitOrNumber(player.playerTank.data.Name);

				    SetLabelName(player.playerTank.data.Name);
                }

                labelHealth.text = string.Format("{0}/{1}", target.currentHP, target.maxHP);
				// Float division gives a fraction from 0 to 1: 45 of 150 HP gives 0.3.
				targetPercent = target.currentHP / (float)target.maxHP;
				spriteHealth.fillAmount = targetPercent;
            }
    }

    void SetLabelName(string s) {
        // ASCII names use the static bitmap font and a depth below 1000; other names use the
        // dynamic font and are raised by 1000. The checks allow at most one shift: 20 becomes
        // 1020, then goes back to 20.
        if (IsDigitOrNumber(s)) {
            labelName.bitmapFont = staticFont;
            if (labelName.depth > 1000) {
                labelName.depth -= 1000;
            }
        } else {
            labelName.bitmapFont = dynamicFont;
            if (labelName.depth < 1000) {
                labelName.depth += 1000;
            }
        }

        labelName.text = s;
    }

    public void ShowName(bool detail) {
        if (player != null) {
            if (detail) {
                // Detailed mode puts the player name above the tank name on two lines.
                SetLabelName(string.Format("{0}\r\n{1}", player.playername, player.playerTank.data.Name));
            } else {
                SetLabelName(player.playerTank.data.Name);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        labelDamage.text = string.Empty;
        labelHealth.text = string.Empty;
        labelName.text = string.Empty;
        hpPercent.text = "100%";

        noPenetrate.alpha = 0;
        onBlast.gameObject.SetActive(false);
        onFire.gameObject.SetActive(false);
        onTankTrackBroken.gameObject.SetActive(false);

        if (target.IsAlive())
            col = labelName.color;

        // Collected once here; SetIndex relies on this array.
        widgets = gameObject.GetComponentsInChildren<UIWidget>();
        Singleton<EventManager>.Instance.Reg(GameEventType.GameSetting_ShowUserInfo, ShowUserInfo);       
        mainCamera = Camera.main;

        int total = SceneObjectList.tanks.Count;
        // Each panel should get about total / panelCount overlays: with 7 tanks averageCount is 3.
        // The overlay joins the first panel whose child count differs from that value, so panels
        // fill one after another.
        int averageCount = Mathf.CeilToInt(total / (float)panelCount);
        for(int i = 0; i < panelCount; i++) {
            if(panelList[i].transform.childCount != averageCount) {
                transform.parent = panelList[i].transform;
                transform.localScale = Vector3.one;
                break;
            }
        }
    }
    void Awake() {
        spriteHealth.fillAmount = 1f;
    }
    void OnDestroy() {
        // Matches the Reg in Start so the event manager stops calling a destroyed overlay.
        Singleton<EventManager>.Instance.UnReg(GameEventType.GameSetting_ShowUserInfo, ShowUserInfo);
    }

    void ShowUserInfo(GameEventType e, params object[] args) {
	
        // Handles the user-info setting event; both branches refresh name and health through
        // SetPlayerInfo.
        if(target != null) {
            if(target is TankPlayer) {
                bool show = Singleton<GameSetting>.Instance.datas.showUserInfo;
                SetPlayerInfo(show);
            } else {
                SetPlayerInfo(true);
            }
        }
    }
    
    public void ShowHitType(bool b, uint type) {
        // A running display is stopped before a new one starts; with none running, a hide request
        // has nothing to do.
        if(showHitTypeCo != null) {
            StopCoroutine(showHitTypeCo);
        }else if(!b) {
            return;
        }
        
        if(b) {
            noPenetrate.color = Color.green;
            
            // Types 0 and 2 show a green penetration icon, 1 and 3 show red icons, and 4 shows a
            // green one. Any other type returns without showing anything.
            switch(type) {
            case 0:
            case 2:
                noPenetrate.spriteName = "penetration";
                break;
            case 3:
                noPenetrate.color = Color.red;
                noPenetrate.spriteName = "didangshanghai";
                break;
            case 1:
                noPenetrate.color = Color.red;
                noPenetrate.spriteName = "danyaojia";
                break;
            case 4:
                noPenetrate.spriteName = "mingzhong";
                break;
            default:
                return;
            }

            showHitTypeCo = StartCoroutine(_ShowHitType());
        } else {
            noPenetrate.alpha = 0;
        }
    }

    IEnumerator _ShowHitType() {
        // Holds full alpha for two seconds, then fades by deltaTime each frame, taking about one
        // more second to vanish.
        noPenetrate.alpha = 1;

        yield return new WaitForSeconds(2f);

        while(noPenetrate.alpha > 0) {
            yield return null;
            noPenetrate.alpha -= Time.deltaTime;
        }        
    }
    Vector3 lastPos;
    public bool isOffScreen = false;
    void LateUpdate()
    {
        // Nothing here runs while show is false, including CaculatePos, which is the only path in
        // this method back to Show(true).
        if (target && mainCamera != null && show)
        {            
			UpdatePos();
			
			if(!isinitlabelNameInfo && target!=null)
			{
				// Waits until the player record exists, then fires the event once; every
				// registered overlay handles it, not only this one.
				BattlePlayer player = LevelManagerBase.GetPlayer(target.GetPlayerID());
				if(player!=null)
				{
					isinitlabelNameInfo = true;
					Singleton<EventManager>.Instance.FireEvent(GameEventType.GameSetting_ShowUserInfo);
				}
			}
           
			//用于HP值变化时进度条变化效果
			midBG.fillAmount = Mathf.Lerp(midBG.fillAmount, targetPercent * 0.99f, Time.deltaTime);

			//这里判断 坦克死后 通知UITank 进度条变到零
			if (targetPercent == 0 && midBG.fillAmount != 0)
			{
				// The trailing bar eases toward 99% of targetPercent by a deltaTime fraction each
				// frame: going from 1 toward 0.5 at dt 0.02, it reaches about 0.99. While the tank
				// is dead and the bar is not yet empty, Dead is called every frame.
				Dead();
			}
		}
    }

    void Dead()
    {
        if (labelHealth.gameObject.activeSelf)
        {
            // Hides the health readouts, moves the name onto the health label and 50 units up,
            // dims col to 0.4 on green for teammates or on red for enemies, and shows the player's
            // name.
            labelDamage.alpha = 0;
            midBG.fillAmount = 0;
            hpPercent.alpha = 0;
            labelHealth.alpha = 0;
            labelName.transform.position = labelHealth.transform.position;
            labelName.transform.localPosition -= new Vector3(0, -50, 0);
            spriteLV.alpha = 0;

            //红绿切换
            if (playerTeam)
            {
                col.g = 0.4f;
            }
            else
            {
                col.r = 0.4f;
            }
            labelName.color = col;
            spriteType.color = col;
            BattlePlayer player = LevelManagerBase.GetPlayer(target.GetPlayerID());
            labelName.text = player.basic.name.ToString();
            onBlast.alpha = 0;
        }
        if (TankPlayer.instance && target)
        {
            // Checked on every call: the dead tank's name and type stay visible only within 100
            // units of the local player tank; beyond that they are fully transparent.
            if (Vector3.Distance(TankPlayer.instance.transform.position, target.transform.position) < 100)
            {
                labelName.color = col;
                spriteType.color = col;
            }
            else
            {
                labelName.color = new Color(0, 0, 0, 0);
                spriteType.color = new Color(0, 0, 0, 0);
            }
        }
    }

    public void CaculatePos()
    {
        // Runs only on odd frames, so a visible overlay moves every other frame. It stays visible
        // while the absolute value of targetPos.x is below 2; otherwise it is parked off screen.
        if (Time.frameCount % 2 == 1 && uiDummy != null)
        {
            if (Mathf.Abs(targetPos.x * 540) < 1080)
            {
                Show(true);
                transform.position = targetPos;
                isOffScreen = false;
            }
            else
            {
                SetOffScreen();
            }
        }
    }

    protected void SetOffScreen()
    {
        transform.position = offScreen;
        isOffScreen = true;
    }

    void UpdatePos()
    {
        // p is the tank's position in camera space; positive z means in front of the camera.
        Vector3 p = mainCamera.transform.InverseTransformPoint(target.transform.position);

        if (p.z > 0)
		{
            if (playerTeam)
            {
                // Teammate names show only within 100 units of depth.
                if (p.z < 100)
                {
                    labelName.alpha = 1;
                }
                else
                {
                    labelName.alpha = 0;
                }
            }
            if (UIAiming.Instance().sniperMode)
            {
                // Sniper mode anchors the overlay just above the tank. Otherwise the anchor drops
                // by (z/80)^2.4: 1 unit at z = 80 and about 5.3 at z = 160.
                targetPos = Common.TransformWorldToUIPos(uiDummy.position, Vector3.up * (target.tankHeight + 0.2f));
            }
            else
            {
                targetPos = Common.TransformWorldToUIPos(uiDummy.position, Vector3.up * Mathf.Pow(p.z / 80, 2.4f) * -1); ;
            }
		}
		else
		{
			// For a tank behind the camera, the point is mirrored to (-x, y, -z) and the projected
			// x is negated; the overlay itself is still sent off screen below.
			Vector3 pp = -p;
			pp.y = -pp.y;
            Vector3 t = mainCamera.transform.TransformPoint(pp);

            targetPos = Common.TransformWorldToUIPos(t, Vector3.zero);
			targetPos.x = -targetPos.x;
		}

		if (p.z > 0) {
            CaculatePos();
		}
		else {
			SetOffScreen();
		}

		lastPos = transform.localPosition;
	}

    public void ShowHPChange(int damage)
    {
		// A value of zero or less is shown in red, a positive value in green.
		if(damage <= 0) {
			labelDamage.color = Color.red;
		}else{
			labelDamage.color = Color.green;
		}
		
		// A coroutine can't start on an inactive object, so the number is skipped in that case
		// while the bars still update.
		if(gameObject.activeSelf) {
			StartCoroutine(_ShowDamage(1.5f, damage));
		}
		
		targetPercent = target.currentHP / (float)target.maxHP;
		spriteHealth.fillAmount = targetPercent;
		labelHealth.text = string.Format("{0}/{1}", target.currentHP, target.maxHP);
		// The percentage is rounded: 37 of 120 HP shows 31%.
		hpPercent.text = Mathf.RoundToInt(100 * targetPercent) + "%";
	}

	void OnDisable() {
		// Disabling stops the clearing coroutine, so the text is cleared here instead.
		labelDamage.text = string.Empty;
	}

	IEnumerator _ShowDamage(float t, int val) {
		labelDamage.text = val.ToString();
		yield return new WaitForSeconds(t);
		labelDamage.text = string.Empty;	
	}

    public void ShowTankOnFire(bool b)
    {   
        onFire.gameObject.SetActive(b);
        // Repositioning repacks the grid around the icons that are active.
        stateGrid.Reposition();
    }

    public void ShowTankTrackDamage(bool b)
    {
        onTankTrackBroken.gameObject.SetActive(b);
	
        stateGrid.Reposition();
    }

    public void ShowTankBlast(bool b)
    {
        onBlast.gameObject.SetActive(b);
        stateGrid.Reposition();
    }
}
