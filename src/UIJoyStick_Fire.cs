/*
 * Fire button for battle. NGUI press events, and presses simulated from 3D Touch force, go to
 * OnPressOne, which fires the player tank on release. With the fireFollow setting on, a release
 * more than triggerFireDistanceLimitWhenDragFireButton pixels from the press start does not shoot.
 * Change turns touch force into delayed press and release calls, using the EffortsMin and
 * EffortsMax parameters read in Awake.
 */
using UnityEngine;
using System.Collections;

public class UIJoyStick_Fire : MonoBehaviour {
    public UnityEngine.GameObject m_spriteBG;
    public UnityEngine.GameObject joystick;
    public Vector3 anchorPosition;
	public Vector2 position;
	
    public float radius = 20f;

	public static UIJoyStick_Fire instance;

    /// <summary>
    /// The last press state given to OnPressOne, stored even when the component is disabled.
    /// </summary>
    bool pressed;

	private bool is3DTouchFire = false;
	
	public GameObject rightClick;
	
	//用于判断滑动位置的Fire按键是否可以开火，防止误操作
	public int triggerFireDistanceLimitWhenDragFireButton = 50;
	/// <summary>
	/// Touch position at press start; Vector2.zero means nothing has been recorded, and it is reset
	/// on every release.
	/// </summary>
	private Vector2 recordV2 = Vector2.zero;
	private bool canfire = true;

	private string strEffortsMin = string.Empty;
	private string strEffortsMax = string.Empty;
	
	void Awake() {

		instance = this;
		UIEventListener.Get(joystick.gameObject).onPress = OnPressOne;
		// Kept as strings and parsed again on every Change call.
		strEffortsMin = SysEnv.GetParam("EffortsMin");
		strEffortsMax = SysEnv.GetParam("EffortsMax");
	}

    public void Destroy() {
	
    }

    #region 3D Touch button 

    void Change(float v, float maximumPossibleForce)
    {
        if (LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling ||
            !Singleton<GameSetting>.Instance.datas.fore3DTouch ||
            UIBattle.instance == null)
        {
            return;
        }
        if (!UIBattle.instance.gameObject.activeSelf) return;

        // Force is ignored while weapon 0 is missing or cooling down, that is, while GetCDPercent
        // is above 0.
        if (TankPlayer.instance.GetWeapon(0) == null || TankPlayer.instance.GetWeapon(0).GetCDPercent() > 0)
            return;


       
        float efforts_min = 0;
        float.TryParse(strEffortsMin, out efforts_min);
        float efforts_max = 0;
        float.TryParse(strEffortsMax, out efforts_max);
        // Converts percent to a fraction: an EffortsMin of "30" gives 0.3. If either value parses
        // to 0, including a failed parse, 3D Touch firing stays off.
        efforts_min /= 100f;
        efforts_max /= 100f;
		
		if(efforts_min != 0f && efforts_max != 0f && this.gameObject.activeSelf){

        // Force inside [min, max] starts one press. is3DTouchFire blocks repeats until the force
        // drops to 0 or below, which sends a release 0.15 s later, and that release fires the
        // shot.
        if (v >= efforts_min && v <= efforts_max && !is3DTouchFire)
        {
            Util.Log("is3DTouchFire---True");
            is3DTouchFire = true;
			InterfaceFor3DTouch.Send3DTouchSystemSound();
            StartCoroutine(DelayOnPressOne(is3DTouchFire, 0.1f));
        }
        else if (is3DTouchFire && v <= 0)
        {
            Util.Log("is3DTouchFire---False");
            is3DTouchFire = false;
            StartCoroutine(DelayOnPressOne(is3DTouchFire, 0.15f));
        }
		}

    }

    IEnumerator DelayOnPressOne(bool bIs3DTouchFire, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Util.Log("DelayOnPressOne---" + bIs3DTouchFire);
        // go is passed as null, and OnPressOne does not read it.
        OnPressOne(null, bIs3DTouchFire);
    }
    #endregion

    // Use this for initialization
    void Start() {



    }

    void OnPressOne(GameObject go, bool pressed)
    {                
        this.pressed = pressed;
        if (enabled && gameObject.activeInHierarchy) {
            if (pressed) {
				
				//判断是否记录初始点击
				if(this.recordV2 == Vector2.zero && UICamera.currentTouch != null){
					this.recordV2 = UICamera.currentTouch.pos;
				}

                if (UICamera.currentTouch != null)
                    anchorPosition = transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
            }
            else {
                anchorPosition = Vector3.zero;
                position = Vector2.zero;
				
				//如果记录的触控起始点不为零，并滑动距离超过设置条件的话，则不允许开火
				if(this.recordV2 != Vector2.zero && Singleton<GameSetting>.Instance.datas.fireFollow){
					// Example with a limit of 50: a press at (100,100) released at (100,170) is 70
					// apart, so there is no shot.
					if(Vector2.Distance(this.recordV2, UICamera.currentTouch.pos) > this.triggerFireDistanceLimitWhenDragFireButton){
						canfire = false;
					}else{
						canfire = true;
					}
				}else{
					canfire = true;
				}
            }
        }

        // Release handling runs even when the component is disabled or inactive, in which case
        // canfire keeps its previous value.
        if (!pressed)
        {
			this.recordV2 = Vector2.zero;
			
			// recordV2 is cleared before this return, so the next press records a fresh start
			// point.
			if(!canfire){return;}
			
            // Needs an intact gun, bullets left and weapon 0 able to fire; the messages below
            // cover only a broken gun or an empty magazine.
            if (!TankPlayer.instance.part_gun.broken && TankPlayer.instance.IsBulletRemains() && TankPlayer.instance.GetWeapon(0).CanFire())
            {
                TankPlayer.instance.Fire();
                UIBattleGuideSimple.FireEvent(GameEventType.PlayerControl_Fire);
            }

            if (TankPlayer.instance.part_gun.broken)
            {
                string m = Common.Localized("火炮损坏，无法开火");
                UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, m, Color.red);
            }
            else if (!TankPlayer.instance.IsBulletRemains())
            {
                string m = Common.Localized("没有子弹，无法开火");
                UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, m, Color.red);
            }
            
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
	
}
