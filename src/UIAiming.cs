/*
 * Runs the player's tank aim camera and gun target. Each frame, Update turns mouse or touch input
 * into a small state machine (none, freeCam, lockCam), scans along the screen-centre ray for
 * tanks, trees and static geometry, and points the gun and turret at gunLookPos. LateUpdate then
 * casts along the gun to find finalLookPos, moves the crosshair there, and places camDummy in one
 * of three ways: by drag rotation, by turning toward a locked tank, or by following the tank at
 * camCurrentDist. All enemy lock changes go through the lockedTankObject setter. SetTarget has to
 * run before the first Update, which uses targetTank without a null check.
 */
using UnityEngine;
using DortaLix;
using System.Collections.Generic;


public class UIAiming : MonoBehaviour {

    /// <summary>
    /// Created in SetTarget for the first player target. GetFov, UpdateUI and SetSnipeMode feed it;
    /// OnDestroy drops it.
    /// </summary>
    TurrentAccuracy accuracy;

    #region define parameters
    public bool test = false;


    //camera
    public float defaultFov = 50f;
    /// <summary>
    /// Full orbit distance set by Zoom as the hypotenuse of defaultCamZ and defaultCamY times the
    /// zoom factor. For example, Z 20, Y 8 and factor 1 give about 21.54. It is the unobstructed
    /// value that camTargetDist falls back to.
    /// </summary>
    protected float camera_Distance;

    /// <summary>
    /// Both defaults are overwritten in InitCameraPos from the tank body bounds.
    /// </summary>
    public float defaultCamY = 8f;
    public float defaultCamZ = 20f; 
    /// <summary>
    /// The names cross over: _cameraYSpd scales horizontal drag into yaw, and _cameraXSpd scales
    /// vertical drag into pitch. Both are scaled by fov/40 in sniper mode.
    /// </summary>
    public float _cameraYSpd = 0.24f;//the camera rotate speed
    public float _cameraXSpd = 0.12f;//the camera rotate speed

    /// <summary>
    /// paota and paoguan are replaced in SetTarget by the target tank's parts. uiAim is the
    /// crosshair object that UpdateUI moves.
    /// </summary>
    public GameObject uiAim, paota, paoguan;
    
    /// <summary>
    /// Events produced by UpdateInput, Update and OnBattleEvent and consumed only by OnEvent.
    /// </summary>
    protected enum AimEvent : int
    {
        userInput = 0,
        noInput,
        releaseLock,
    };
    /// <summary>
    /// none follows the tank, freeCam rotates the camera by drag, and lockCam turns the camera
    /// toward the locked tank.
    /// </summary>
    public enum State : int
    {
        none = 0,
        freeCam = 1,
        lockCam = 2,
    };
    #endregion

    /// <summary>
    /// Bit masks built once in Init from layer names. allLayer (tanks plus static) is used by the
    /// gun linecast in UpdateFinalLookPos.
    /// </summary>
    protected int staticObjLayer;
    protected int tankLayer;
    protected int allLayer;
    protected Camera camera;
    /// <summary>
    /// The transform that is actually moved and rotated. Instance sets it to the main camera's own
    /// transform, while test mode uses that camera's parent.
    /// </summary>
    protected Transform camDummy;
    protected Rigidbody targetRigidbody;

    /// <summary>
    /// Holds enemy locks only. Same-group tanks go to lockedFriendTank instead, so this field stays
    /// as it was for them.
    /// </summary>
    protected GameObject _lockedTankObject = null;

	public TankBase targetTank;
    protected static UIAiming instance;

    /// <summary>
    /// On each real transition, SetState copies the old value to preState and stamps
    /// stateBeginTime.
    /// </summary>
    public State state = State.none;
    protected State preState = State.none;
    float stateBeginTime = 0f;

    public bool sniperMode = false; //if in sniper mode, use another camera track

    /// <summary>
    /// currentTouch is the drag that steers the camera. steerTouch is the joystick drag, which is
    /// kept out of camera input.
    /// </summary>
    protected UICamera.MouseOrTouch currentTouch = null, steerTouch = null;
    /// <summary>
    /// ScanBehindTank sets camTargetDist, and UpdateCameraProps eases camCurrentDist toward it at 2
    /// × deltaTime per frame.
    /// </summary>
    protected float camTargetDist, camCurrentDist;
    protected TankBase lockedTank;

    protected Camera mainCamera;
    /// <summary>
    /// Set when a same-group tank is assigned to lockedTankObject. It only gets an outline and is
    /// returned by GetLockObject when no enemy is locked.
    /// </summary>
    protected TankBase lockedFriendTank;
    
    /// <summary>
    /// GetFov applies the default sniper zoom only once Time.time passes this. SetSnipeMode()
    /// resets it to 0.
    /// </summary>
    private float releaseSnipeFOV = 0f;
    private TankBase lastLockedTank = null;

    private List<UICamera.MouseOrTouch> removeList = new List<UICamera.MouseOrTouch>();

	/// <summary>
	/// Maps input and lock events to state changes. userInput moves none or lockCam into freeCam.
	/// noInput may auto-lock, then goes to lockCam if something is locked or back to none
	/// otherwise. releaseLock clears the lock and leaves lockCam.
	/// </summary>
	void OnEvent(AimEvent e)
	{
		switch (e)
		{
			case AimEvent.releaseLock:
                // The setter clears outlines and the lock UI and fires PlayerReleaseTarget.
                lockedTankObject = null;
                switch (state)
                {
                    case State.lockCam:
                        SetState(State.none);
                        break;
                }
				break;
			case AimEvent.userInput:
                // With a mouse this fires on every frame the button is held outside the UI, not
                // once per swipe.
                UIBattleGuideSimple.FireEvent(GameEventType.PlayerControl_SwipeScreen);
                switch (state)
                {
                    case State.none:
                        SetState(State.freeCam);
                        break;
                    case State.freeCam:
                        break;
                    case State.lockCam:
                        SetState(State.freeCam);
                        break;
                }
				break;
			case AimEvent.noInput:
                // Only the player's own tank auto-locks on release; a spectated target keeps
                // whatever lock it has.
                if(targetTank.isPlayer)
                {
                    bool aimlock = BattleSettings.GetBool(BattleSettings.type.aimLock);
                    if (aimlock && lockedTankObject == null)
                    {
                        AimScanTank();
                    }
                }
                if(lockedTankObject != null)
                {
                    SetState(State.lockCam);
                }
                else
                {
                    switch (state)
                    {
                        case State.freeCam:
                            SetState(State.none);
                            break;
                        case State.lockCam:
                            SetState(State.none);
                            break;
                    }
                }
				break;
		}
		
	}


    /// <summary>
    /// A call with the current state does nothing, so stateBeginTime marks only real transitions.
    /// moveCamera is true only in freeCam, and scanning is off in lockCam.
    /// </summary>
    void SetState(State s)
    {
        if (state == s) return;
        preState = state;
        stateBeginTime = Time.time;
        moveCamera = false;
        switch (s)
        {
            case State.freeCam:
                canScan = true;
                moveCamera = true;
                break;
            case State.lockCam:
                canScan = false;
                break;
            case State.none:
                canScan = true;
                break;

        }
        // For non-player targets scanning stays off whatever state is entered.
        if (targetTank != null && !targetTank.isPlayer)
        {
            canScan = false;
        }
        state = s;
    }




    /// <summary>
    /// While in freeCam, freeCamTime is restamped on every LateUpdate, so it ends up holding the
    /// last time the camera was free.
    /// </summary>
    void UpdateState()
    {
        switch (state)
        {
            case State.freeCam:
                freeCamTime = Time.time;
                break;
            case State.lockCam:
                break;
            case State.none:
                break;
        }
    }


    float updateShowDebugTime;
    private void ShowDebugInf()
    {

        // Throttles the label refresh to about once every 0.1 s, because updateShowDebugTime is
        // pushed 0.1 s ahead on each run.
        if (Time.time - updateShowDebugTime > 0)
		{
            updateShowDebugTime = Time.time + 0.1f;
            if (targetTank != null)
            {
                IWeapon w = targetTank.GetWeapon(0);

                if (w.CanFire()) 
                {
                    // The green label is written only on the change from reloading to ready and
                    // shows GetCD in full. While reloading it shows GetCD × GetCDPercent, so 4 ×
                    // 0.25 prints "1.00" in red.
                    if (!lastCanFire)
                    {
                        lb_CD.color = Color.green;
                        string s_CD = string.Format("{0:F2}", w.GetCD());
                        lb_CD.text = s_CD;
                        
                    }
                    lastCanFire = true;
                }
                else
                {
                    float cd = w.GetCD() * w.GetCDPercent();
                    lb_CD.color = Color.red;
                    string s_CD = string.Format("{0:F2}", cd);
                    lb_CD.text = s_CD;
                    lastCanFire = false;
                }
            }
			if (paoguan != null)
			{
                if (lockedTankObject != null)
                {
                    // F0 rounds, so 123.6 shows as "124m".
                    string s = string.Format("{0:F0}m", distanceBetweenGunTarget);
                    lb_distance.text = s;
                }
                else
                {
                    lb_distance.text = string.Empty;
                }
			}
        }
    }

    /// <summary>
    /// FOV eases toward targetFOV at rate 2. When zooming out in sniper mode the rate drops to
    /// 0.25: at 60 fps each frame closes about 3.3% of the gap normally and about 0.4% when zooming
    /// out.
    /// </summary>
    void UpdateCameraProps()
    {
        //fov
        float s = 2;
        if (sniperMode && targetFOV > mainCamera.fieldOfView)
        {
            s = 0.25f;
        }
        mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, targetFOV, Time.deltaTime * s);

        //camDist
        camCurrentDist = Mathf.Lerp(camCurrentDist, camTargetDist, Time.deltaTime * 2);
    }
    /// <summary>
    /// During the first battle guide no input is read until BattleGuide.openInput is set. With a
    /// mouse, noInput fires on every frame the button is up. With touch it fires once, when the
    /// captured drag ends.
    /// </summary>
    void UpdateInput()
    {
        if (SysEnv.firstBattleGuide)
        {
            if (!BattleGuide.openInput)
            {
                return;
            }
            
        }

        if (SystemLoader.Instance.useMouse)
        {
            if (Input.GetMouseButton(0))
            {
                // UICamera.Raycast is true when the pointer is over UI; such presses are left to
                // the UI.
                if (!UICamera.Raycast(Input.mousePosition))
                {
                    OnEvent(AimEvent.userInput);
                }
            }
            else
            {
                OnEvent(AimEvent.noInput);
            }
        }
        else
        {
            UpdateSteerTouch();
            if (currentTouch != null)
            {
                // The captured touch is held until it is neither dragging nor pressed, then
                // released with a single noInput.
                if (!currentTouch.dragStarted && !currentTouch.pressStarted)
                {
                    OnEvent(AimEvent.noInput);
                    currentTouch = null;
                }
            }
            else
            {

                // Takes the first touch that is not null, not the joystick touch, not over UI and
                // already dragging.
                for (int i = 0; i < UICamera.activeTouches.Count; i++)
                {

                    UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
                    
                    if (touch == null) continue;
                    if (touch == steerTouch) continue;

                    if (UICamera.Raycast((Vector3)touch.pos)) continue;

                    if (touch.dragStarted)
                    {
                        currentTouch = touch;
                        OnEvent(AimEvent.userInput);
                        break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Remembers which touch is dragging the joystick object so UpdateInput can skip it, and
    /// forgets it once that drag stops.
    /// </summary>
    void UpdateSteerTouch()
    {
        if (UIJoystick.instance != null)
        {
            if (steerTouch != null)
            {
                if (!steerTouch.dragStarted) steerTouch = null;
            }
            else
            {
                for (int i = 0; i < UICamera.activeTouches.Count; i++)
                {
                    UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
                    if (touch == null) continue;
                    if (touch.dragged == UIJoystick.instance.gameObject)
                    {
                        steerTouch = touch;
                        break;
                    }
                }
            }
        }
    }

    void UpdateCameraDummy()
    {
        // dragingCamera is static and becomes true again only if MoveCamera runs below.
        dragingCamera = false;
        // lockOffset is local to the locked tank, so gunLookPos follows the tank as it moves.
        if (lockedTankObject != null)
            gunLookPos = lockedTankObject.transform.TransformPoint(lockOffset);

        if (state == State.lockCam)
        {
            distanceBetweenGunTarget = Vector3.Distance(paoguan.transform.position, gunLookPos);
            // The rotation is kept before LookAt so RotateTowards can limit the turn from it. The
            // step is 1000/distance degrees per second in both branches: 100 m gives 10 °/s and 20
            // m gives 50 °/s.
            Quaternion newRot = camDummy.transform.rotation;

            if (sniperMode)
            {

                camDummy.position = cameraLookPos;

                camDummy.transform.LookAt(gunLookPos);
                camDummy.transform.rotation = Quaternion.RotateTowards(newRot, camDummy.transform.rotation, (500.0f / distanceBetweenGunTarget) * Time.deltaTime * 2f);
            }
            else
            {

                // Outside sniper mode the pitch is restored after the turn, so only yaw follows
                // the locked tank.
                float x = camDummy.localEulerAngles.x;

                camDummy.transform.LookAt(gunLookPos);
                camDummy.transform.rotation = Quaternion.RotateTowards(newRot, camDummy.transform.rotation, (1000.0f / distanceBetweenGunTarget) * Time.deltaTime);

                Vector3 e = camDummy.localEulerAngles;
                e.x = x;
                camDummy.localEulerAngles = e;

                camDummy.position = cameraLookPos - camDummy.transform.forward * camCurrentDist;
            }
        }
        else if (moveCamera)
        {
            MoveCamera();
        }
        else
        {

            if (sniperMode)
            {
                camDummy.position = cameraLookPos;
             
            }
            else
            {
             
                camDummy.position = cameraLookPos - camDummy.transform.forward * (camCurrentDist);
            }
        }
        // Recorded after the camera moves, so MoveCamera sees a per-frame mouse delta next frame.
        if (SystemLoader.Instance.useMouse)
        {
            lastMousePos = Input.mousePosition;
        }


    }

    /// <summary>
    /// Overwritten on every Update by GetFov.
    /// </summary>
    public float targetFOV = 30f;

    /// <summary>
    /// Both gun angles are replaced every frame by runtime tank attributes in UpdateTankProperty.
    /// </summary>
    public float gunElevation = 20f;//gun elevation angle
    public float gunDepression = 20f;//gun depression angle
    
    /// <summary>
    /// Pitch limits in degrees for dragging: the up limit is applied as a negative Euler x and the
    /// down limit as a positive one.
    /// </summary>
    public float camXUpLimit = 20f;//the camera's angle x (use for look tank)
    public float camXDownLimit = 40f;

	
	/// <summary>
	/// The order matters. Locks on tanks out of sight are released first. The FOV target is set
	/// even for a dead tank, then a dead tank stops here. Input and camera easing run next, then
	/// throttled scans. The gun and turret aim last, at the gunLookPos that the scans just set.
	/// </summary>
	void Update()
	{
        if (lockedTank != null)
        {
            if (!lockedTank.IsInSight())
            {
                OnEvent(AimEvent.releaseLock);
            }
        }

        targetFOV = GetFov();
        if (!targetTank.IsAlive()) return;

		UpdateInput();
        UpdateCameraProps();


		if (targetTank.isPlayer)
            ShowDebugInf();

        if (canScan && !CameraChecker.instance.stoping)
        {
            Scan();
        }
        
        
        
        if (sniperMode)
        {
            
            if (!CameraChecker.instance.stoping)
            {
                
                // The tree scan runs at most every 0.5 s in sniper mode, and the camera
                // obstruction check at most every 0.2 s otherwise.
                if (Time.time - treeScanTime > 0)
                {
                    treeScanTime = Time.time + 0.5f;
                    ScanTree();
                }
                
            }
        }
        else
        {
            
            if (!CameraChecker.instance.stoping)
            {
                
                if (Time.time - scanBehindTime > 0)
                {
                    scanBehindTime = Time.time + 0.2f;
                    ScanBehindTank();
                }
                
            }
        }


		UpdateTankProperty();
        UpdateGun();
        UpdateTurret();
	}

    /// <summary>
    /// Runs after all Updates, so the camera and crosshair are placed after the tank has moved this
    /// frame. UpdateFinalLookPos must come before UpdateUI, which reads finalLookPos.
    /// </summary>
    void LateUpdate()
    {
        if (!targetTank.IsAlive()) return;
        UpdateState();
        UpdateFinalLookPos();
        UpdateUI();
        UpdateCameraDummy();
    }

    /// <summary>
    /// Casts 500 units along the gun against tanks and static objects, and stops finalLookPos at
    /// the first hit. The lock frame is reset to black each frame. It turns green, and
    /// PlayerCanHitTarget fires, on each frame the gun line hits the locked tank; it turns white
    /// when the line hits something else.
    /// </summary>
    private void UpdateFinalLookPos()
    {
        finalLookPos = paoguan.transform.position + paoguan.transform.forward * 500f;
        UIBattle.instance.lockedBG.color = BattleEnv.instance.black;
        if (Physics.Linecast(paoguan.transform.position, finalLookPos, out hit, allLayer))
        {
            finalLookPos = hit.point;
            if (lockedTankObject != null)
            {
                // Colliders may sit on child parts, so the root object is compared.
                if (hit.collider.transform.root.gameObject == lockedTankObject)
                {
                    if (UIBattleLockRect.instance != null)
                    {
                        Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerCanHitTarget, lockedTank);
                        UIBattleLockRect.instance.SetTarget(lockedTank, Color.green);
                        UIBattle.instance.lockedBG.color = Color.green;
                    }
                }
                else if (UIBattleLockRect.instance != null)
                {
                    UIBattleLockRect.instance.SetTarget(lockedTank, Color.white);
                    UIBattle.instance.lockedBG.color = Color.white;
                }
            }
        }
    }

    protected Vector3 lastMousePos = Vector3.zero;
    /// <summary>
    /// One RaycastHit shared by every cast in this class. Each cast overwrites it, so it is read
    /// right after its own cast.
    /// </summary>
    private RaycastHit hit = new RaycastHit();


	/// <summary>
	/// The world point the gun and turret aim at, set by ScanStaticObj or derived from lockOffset
	/// while locked.
	/// </summary>
	protected Vector3 gunLookPos = Vector3.zero;
    /// <summary>
    /// The setter resets this to Vector3.up whenever the lock changes. The hit point that ScanTank
    /// stores before assigning only survives when the same tank is scanned again, because the
    /// setter then returns early.
    /// </summary>
    protected Vector3 lockOffset = Vector3.zero;
    private bool canScan = true;
	
    /// <summary>
    /// With zero angles the camera sits on the -Z side of the look point. MoveCamera rotates this
    /// vector to get the orbit direction.
    /// </summary>
    private Vector3 lookVec = new Vector3(0f, 0f, -1f);

    protected Vector3 snipePosOffset = new Vector3(0f, 0f, 0f);
    public static UnityEngine.Vector3 playerUIPos;
    /// <summary>
    /// Computed once in Init from the screen size, then used as the origin of every centre-screen
    /// ray.
    /// </summary>
    protected Vector3 screenCenter = Vector3.zero;
    protected float lookY;
    /// <summary>
    /// Prefers the enemy lock and falls back to the friendly highlight.
    /// </summary>
    public GameObject GetLockObject()
    {
        if (_lockedTankObject == null && lockedFriendTank != null)
        {
            return lockedFriendTank.gameObject;
        }
        return _lockedTankObject;
    }
    public GameObject lockedTankObject
    {
        get{
            return _lockedTankObject;
        }
        set { 
            // Assigning the current friend again is ignored, and so is the current enemy, so no
            // duplicate events fire.
            if (lockedFriendTank != null && lockedFriendTank.gameObject == value)
            {
                return;
            }
            if (_lockedTankObject == value) return;
            lockOffset = Vector3.up;
            // Clearing still fires PlayerReleaseTarget when nothing was locked, passing the
            // previous lastLockedTank.
            if (value == null)
            {
                if (UIBattleLockRect.instance != null)
                {
                    UIBattleLockRect.instance.SetTarget(null);
                }
                if(_lockedTankObject != null)
                {
                    lastLockedTank = lockedTank;
                    lockedTank.tankUI.ShowLocked(false);
                    lockedTank = null;
                    _lockedTankObject = null;
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerReleaseTarget, lastLockedTank);
            }
            else
            {
                // Removes the outline from the previous enemy before a new target is applied.
                if (_lockedTankObject != null && _lockedTankObject != value)
                {
                    lockedTank.SetOutline(false);
                }
                if (lockedFriendTank != null && lockedFriendTank.gameObject != value)
                {
                    lockedFriendTank.SetOutline(false);
                }

                // The assigned object must carry a TankBase component.
                TankBase tb = value.GetComponent<TankBase>();

                // A different group becomes the enemy lock, with marker, outline and stored
                // object. A same group only gets outlined as the friend, and lockedTank is passed
                // to the events unchanged.
                if (tb.GetGroup() != targetTank.GetGroup())
                {
                    lastLockedTank = lockedTank;
					lockedTank = tb;
                    lockedTank.tankUI.SetLocked();

					lockedTank.SetOutline(true);
					_lockedTankObject = value;
                }
                else
                {
                    tb.SetOutline(true);
                    lockedFriendTank = tb;
                }
               
                Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerReleaseTarget, lastLockedTank);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.PlayerLockTarget, lockedTank);
                

            }
        }
    }

    public void OnBattleEnd()
    {
        
    }

	/// <summary>
	/// Binds the labels from UIBattle; ShowDebugInf and OnBattleEvent write to them afterwards.
	/// </summary>
	void CreateDebugUI()
	{
        lb_distance = UIBattle.instance.label_distance;
        lb_CD = UIBattle.instance.label_CD;
	}
    protected UILabel lb_distance, lb_CD;


    void Start()
    {
        CreateDebugUI();
        if (!targetTank.IsAlive())
        {
            lb_CD.text = string.Empty;
            lb_distance.text = string.Empty;
        }
    }

    /// <summary>
    /// Places the camera behind the hull by its mesh bounds. For example, a body of size z 6 and y
    /// 2.5 with camZDist 10 and camYDist 4 gives defaultCamZ 13 and defaultCamY 5.25. The camera
    /// then looks at a point defaultCamY above the tank.
    /// </summary>
    private void InitCameraPos()
    {
        Vector3 size = targetTank.tankParts.cheshen.GetComponent<MeshRenderer>().bounds.size;
        defaultCamZ = size.z * 0.5f + BattleEnv.instance.camZDist;
        defaultCamY = size.y * 0.5f + BattleEnv.instance.camYDist;

    
        
        
        Zoom(1);
        camDummy.transform.LookAt(targetTank.transform.position + targetTank.transform.up * defaultCamY);
    }

    /// <summary>
    /// Scales both offsets by f and puts camDummy behind and above the tank. Current and target
    /// distance are set together, so no easing follows.
    /// </summary>
    public void Zoom(float f)
    {

        camera_Distance = Mathf.Sqrt(defaultCamZ * defaultCamZ + defaultCamY * defaultCamY) * f;
        camDummy.position = targetTank.transform.position - targetTank.transform.forward * defaultCamZ * f + Vector3.up * defaultCamY * f;
        camTargetDist = camera_Distance;
        camCurrentDist = camTargetDist;
    }

    protected bool inited = false;
    /// <summary>
    /// Builds the layer masks, places the camera and caches the main camera and screen centre. It
    /// also registers for PlayerDead, which OnDestroy unregisters.
    /// </summary>
    void Init()
    {
		inited = true;
        tankLayer = (1 << LayerMask.NameToLayer("Tank")) | (1 << LayerMask.NameToLayer("LockedTank"));
        staticObjLayer = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("Ground"));
        treeLayer = 1 << LayerMask.NameToLayer("Tree");

        allLayer = tankLayer | staticObjLayer;
        lastMousePos = Input.mousePosition;
        InitCameraPos();

        if (test)
        {
            camera = FindObjectOfType<UICamera>().gameObject.GetComponent<Camera>();
            uiAim.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);

            camDummy = Camera.main.transform.parent;
        }

        mainCamera = Camera.main;

        screenCenter = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);

        Singleton<EventManager>.Instance.Reg(GameEventType.PlayerDead, OnBattleEvent);
    }

    /// <summary>
    /// Clearing the static instance lets Instance() create a fresh component later.
    /// </summary>
    void OnDestroy()
    {
        accuracy = null;
        Singleton<EventManager>.Instance.UnReg(GameEventType.PlayerDead, OnBattleEvent);
        instance = null;
    }

    /// <summary>
    /// args[0] is an int player id, cast to uint for lookup. Our own death leaves sniper mode,
    /// clears the lock and labels and returns to none. Another player's death only releases the
    /// lock if that player's tank is the one locked.
    /// </summary>
    public void OnBattleEvent(GameEventType ev, params object[] args)
    {
        switch (ev)
        {
            case GameEventType.PlayerDead:
            {

                int id = (int)args[0];
                BattlePlayer p = BattlePlayerManager.GetPlayer((uint)id);
                if (p == BattlePlayer.self)
                {

                    SetSnipeMode(false);
                    lockedTankObject = null;
                    lb_CD.text = string.Empty;
                    lb_distance.text = string.Empty;
                    lockedTankObject = null;
                    SetState(State.none);
                }
                else
                {
                    if(p.playerTank == lockedTank)
                    {
                        OnEvent(AimEvent.releaseLock);
                    }
                }
            }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the locked, sniper or normal sensitivity in that order and multiplies it by 1.6, so a
    /// sensitivity of 1 gives 1.6. Only enemy locks count, since a friend highlight leaves
    /// lockedTank unchanged.
    /// </summary>
    float camSpeed
    {
        get
        {
            float spd = 1;
            if (lockedTank != null)//lock tank
            {
                spd = camLockedSensitive;
            }
            else
            {
                if (sniperMode)
                    spd = snipeCamSensitive;
                else
                {
                    spd = camSensitive;
                }
            }
            return spd * 1.6f;
        }
    }

    /// <summary>
    /// In sniper mode the rate scales with zoom: a FOV of 12.5 gives factor 0.3125, so 0.12 becomes
    /// 0.0375 per pixel.
    /// </summary>
    float cameraXSpd
    {
        get 
        {
            if (sniperMode)
            {
                float f = mainCamera.fieldOfView / 40f;
                return _cameraXSpd * f;
            }
            return _cameraXSpd; 
        }
    }
    float cameraYSpd
    {
        get 
        {
            if (sniperMode)
            {
                float f = mainCamera.fieldOfView / 40f;
                return _cameraYSpd * f;
            }
            return _cameraYSpd; 
        }
    }
    /// <summary>
    /// In sniper mode the look point is the sniper dummy. Otherwise it sits above the tank at
    /// defaultCamY scaled by camCurrentDist/camera_Distance, clamped to 0.4–1. A camera pulled in
    /// to half distance looks at half height, and never lower than 40%.
    /// </summary>
    Vector3 cameraLookPos
    {
        get
        {
            if (sniperMode)
            {
                return snipeRotDummy.transform.position;
            }
            else
            {
                Vector3 pos = targetTank.transform.position + Vector3.up * defaultCamY * Mathf.Clamp(camCurrentDist / camera_Distance, 0.4f, 1f);
                return pos;
            }
        }
    }

    bool moveCamera = false;
    Vector3 lastPos = Vector3.zero;

    public float freeCamTime;



    /// <summary>
    /// Turns the drag delta into an orbit around cameraLookPos. With 10 px of horizontal drag,
    /// _cameraYSpd 0.24 and camSpeed 1.6, yaw changes by 3.84°.
    /// </summary>
    void MoveCamera()
    {
        dragingCamera = true;
        float cameraXMove = 0;
        float cameraYMove = 0;
        if (SystemLoader.Instance.useMouse)
        {
            cameraXMove = Input.mousePosition.x - lastMousePos.x;
            cameraYMove = Input.mousePosition.y - lastMousePos.y;
        }
        else
        {
            if (currentTouch != null)
            {
                cameraXMove = currentTouch.delta.x;
                cameraYMove = currentTouch.delta.y;
            }
        }

        float camrotY = cameraYSpd * cameraXMove * camSpeed;
        float camrotX = cameraXSpd * cameraYMove * camSpeed;

		// Vertical drag is subtracted from pitch and horizontal drag added to yaw.
		float localEulerAngleX = camDummy.transform.localEulerAngles.x - camrotX;
		float localEulerAngleY = camDummy.transform.localEulerAngles.y + camrotY;

        // The pitch clamp runs whenever there is any drag movement.
        if (cameraXMove != 0 || cameraYMove != 0)
        {
            // localEulerAngles is in 0–360, so values above 300 stand for negative pitch: 350
            // means −10 and is clamped to −camXUpLimit. Anything else is capped at camXDownLimit,
            // so 45 becomes 40 with the default limit.
            if (localEulerAngleX > 300)
            {
                float xx = localEulerAngleX - 360;
                if (xx < -camXUpLimit)
                {
                    localEulerAngleX = -camXUpLimit;
                }

            }
            else
            {
                if (localEulerAngleX > camXDownLimit)
                {
                    localEulerAngleX = camXDownLimit;
                }
            }
        }

		Vector3 lookPos = cameraLookPos;
		
        // The rotated lookVec gives the direction from the look point to the camera. The camera is
        // set camCurrentDist along it and turned back to face the point.
        Vector3 culook = Quaternion.Euler(localEulerAngleX, localEulerAngleY, 0f) * lookVec;

        culook = culook.normalized;

        Vector3 campos = lookPos + culook * camCurrentDist;

        camDummy.transform.position = campos;
        camDummy.LookAt(lookPos);

        // In sniper mode the orientation is kept but the camera sits on the look point itself.
        if (sniperMode)
        {
            camDummy.position = lookPos;
        }

        //clear camera Z
        Vector3 ea = camDummy.transform.localEulerAngles;
        // Zeroing z removes any roll that LookAt left.
        ea.z = 0f;
        camDummy.localEulerAngles = ea;

    }

    /// <summary>
    /// Auto-lock picks an enemy tank by screen offset. A group of "0" looks at team 1, and any
    /// other group at team 0. Candidates must be alive, have their UI shown and lie in front of the
    /// camera. The smallest nonzero |x| of the tank UI below lockSensitive wins: with x values −0.3
    /// and 0.6, the −0.3 tank is chosen.
    /// </summary>
    private void AimScanTank()
    {
        int teamid = 0;
        if (targetTank.GetGroup() == "0")
        {
            teamid = 1;
        }
        List<BattlePlayer> enemys = BattlePlayerManager.GetTeamPlayers(teamid);

        float minDis = lockSensitive;

        TankBase bestResult = null;

        for (int i=0; i<enemys.Count ;i++)
        {
            TankBase tb = enemys[i].playerTank;
            if (tb != null && tb.IsAlive() && tb.tankUI.IsShow())
            {
                if (Vector3.Dot(mainCamera.transform.forward, (tb.transform.position - mainCamera.transform.position)) < 0)
                {
                    continue;
                }

                float dis = Mathf.Abs(tb.tankUI.transform.position.x);
                if (dis > 0 && dis < minDis)
                {
                    minDis = dis;
                    bestResult = tb;
                }
            }

        }

        if (bestResult != null)
        {
            // This uses gunLookPos as it stands, before UpdateCameraDummy moves it to the new
            // lock.
            distanceBetweenGunTarget = Vector3.Distance(paoguan.transform.position, gunLookPos);
            lockedTankObject = bestResult.gameObject;
        }
        else
        {
            lockedTankObject = null;
        }


    }

    /// <summary>
    /// Midpoint between the tank origin and its d_hit dummy.
    /// </summary>
    private Vector3 GetHitPos(TankBase tb)
    {
        return (tb.GetDummy("d_hit").position + tb.transform.position) * 0.5f;
    }

    /// <summary>
    /// Casts 500 units from screen centre against tank layers. A hit tank with visible UI becomes
    /// the candidate, and its hit point is stored in that tank's local space. With no hit the lock
    /// is set to null, which releases it, unless the aim-lock branch below keeps it.
    /// </summary>
    private void ScanTank()
    {

        Ray ray = mainCamera.ScreenPointToRay(screenCenter);

        GameObject objectScaned = null;



        if (Physics.Raycast(ray, out hit, 500, tankLayer))
		{
            TankBase m_aimTarget = hit.collider.transform.root.GetComponent<TankBase>();
            if (m_aimTarget != null && m_aimTarget.tankUI.IsShow())
            {
                objectScaned = hit.collider.transform.root.gameObject;
                if (objectScaned != null)
                    lockOffset = objectScaned.transform.InverseTransformPoint(hit.point);
            }
		}

        // With aim lock on, the current lock is kept while its UI x stays within lockSensitive,
        // even when the ray misses.
        if (objectScaned == null && BattleSettings.GetBool(BattleSettings.type.aimLock) && lockedTank != null)
        {
            float dis = Mathf.Abs(lockedTank.tankUI.transform.position.x);
            if(dis < lockSensitive)
            {
                objectScaned = lockedTankObject;
            }
        }


        lockedTankObject = objectScaned;
    }

    float treeScanTime = 0;
    float scanBehindTime = 0;

    /// <summary>
    /// Keeps the camera out of walls. A static hit between the look point and the full distance
    /// pulls the camera in to the hit, so a wall at 12 m with camera_Distance 21.5 gives 12. A tree
    /// keeps the full distance and activates that tree.
    /// </summary>
    private void ScanBehindTank()
    {
        if (!sniperMode)
        {
            Vector3 lookPos = cameraLookPos;
            Vector3 dstPos = lookPos - camDummy.transform.forward * camera_Distance;
            if (Physics.Linecast(lookPos, dstPos, out hit, staticObjLayer | treeLayer))
            {
                // The mask includes trees, so the hit layer index decides which case applies.
                if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Tree"))
                {

                    camTargetDist = hit.distance;
                    SceneTree.DeActivateTree();
                }
                else
                {

                    camTargetDist = camera_Distance;
                    OnScanTree(hit);
                }
            }
            else
            {

                SceneTree.DeActivateTree();
                camTargetDist = camera_Distance;
            }
        }
        else
        {
            camTargetDist = 0;
        }

    }

    /// <summary>
    /// Reactivates contacted trees, then activates any tree within 30 units of the centre ray.
    /// </summary>
    private void ScanTree()
    {
        if (SceneTree.contactedTrees.Count > 0)
        {
            SceneTree.ActivateContactedTrees();
        }
        

        Ray ray = mainCamera.ScreenPointToRay(screenCenter);
        if (Physics.Raycast(ray, out hit, 30, treeLayer))
        {
            OnScanTree(hit);
        }

    }

    protected Vector3 finalLookPos = Vector3.zero;
    /// <summary>
    /// Aims at the first static object up to 2000 units along the centre ray, or 500 units ahead of
    /// the camera when nothing is hit. Guide_LockObject fires with each hit object.
    /// </summary>
    private void ScanStaticObj()
    {
        Ray ray = mainCamera.ScreenPointToRay(screenCenter);
        if (Physics.Raycast(ray, out hit, 2000, staticObjLayer))
        {

            gunLookPos = hit.point;
            distanceBetweenGunTarget = Vector3.Distance(paoguan.transform.position, gunLookPos);


            Vector3 pos = paoguan.transform.InverseTransformPoint(gunLookPos);
            // A hit behind the gun (negative local z) is replaced by a point 500 units ahead of
            // the camera.
            if (pos.z < 0f)
            {
                gunLookPos = mainCamera.transform.position + mainCamera.transform.forward * 500;
                distanceBetweenGunTarget = 500f;
            }
            else
            {
                // Closer than 15 units outside sniper mode, the local height is capped at the
                // gun's axis: a local (0, 2, 10) becomes (0, 0, 10).
                if (distanceBetweenGunTarget < 15 && !sniperMode && pos.z > 0f)
                {
                    if(pos.y > 0)
					{
						pos.y = 0;
					}
                    gunLookPos = paoguan.transform.TransformPoint(pos);
                }
            }

            Singleton<EventManager>.Instance.FireEvent(GameEventType.Guide_LockObject, hit.collider.gameObject);

        }
        else
        {
            gunLookPos = mainCamera.transform.position + mainCamera.transform.forward * 500;
            distanceBetweenGunTarget = 500f;
        }
    }
    protected float fovTime = 0f;
    protected float lastFov = 0;
    /// <summary>
    /// Recomputed at most every 0.5 s unless now is set. Outside sniper mode fovTime is reset to 0,
    /// so the default is returned on every call.
    /// </summary>
    float GetFov(bool now = false)
    {
        if (Time.time > fovTime || now)
        {
            fovTime = Time.time + 0.5f;
            if (!sniperMode)
            {
                fovTime = 0;
                accuracy.SetFov(defaultFov);
                lastFov = defaultFov;
                return defaultFov;
            }

            //when sniper mode and lock
            float fov = defaultFov;

            // Zoom depends on the distance to an enemy lock and is capped at a quarter of the
            // default: with a default of 50 the cap is 12.5. With no enemy lock and
            // releaseSnipeFOV passed, it is 12.5; otherwise lastFov is kept.
            if (lockedTank != null && lockedTank.GetGroup() != TankPlayer.instance.GetGroup())
            {

                float dis = Vector3.Distance(paoguan.transform.position, lockedTank.transform.position);
                fov = Common.GetFOV(BattleEnv.instance.camLockFrastrum, dis, Camera.main);
                if (fov > defaultFov * 0.25f)
                {
                    fov = defaultFov * 0.25f;
                }
                accuracy.SetFov(fov);
                lastFov = fov;
            }
            else if(Time.time > releaseSnipeFOV)
            {
                fov = defaultFov * 0.25f;
                accuracy.SetFov(fov);
                lastFov = fov;
            }

        }
        return lastFov;

    }

    protected Vector3 defaultGunLookPos { get { return paoguan.transform.position + paoguan.transform.forward * 100; } }
    void OnScanTree(RaycastHit hit)
    {
        GameObject tree = hit.collider.gameObject;
        SceneTree st = tree.GetComponent<SceneTree>();
        if (st != null)
        {
            SceneTree.ActivateTree(st);
        }
    }

	/// <summary>
	/// Runs only on even frame numbers. The static scan runs only when nothing is locked, so while
	/// locked gunLookPos comes from lockOffset alone.
	/// </summary>
	void Scan()
	{
        if(Time.frameCount % 2 == 0)
        { 
            bool aimlock = BattleSettings.GetBool(BattleSettings.type.aimLock);
            if (aimlock)
            {
                if (lockedTankObject == null)
                {
                    AimScanTank();
                }
                else
                {
                    ScanTank();
                }
            }
            else
            {
                ScanTank();
            }
			if (lockedTankObject == null)
			{
				ScanStaticObj();
			}
        }
    
	}

    /// <summary>
    /// Moves the crosshair toward the screen point of finalLookPos, with factor 0.1 in sniper mode
    /// and 2 otherwise. For the player, accuracy receives this frame's crosshair movement and
    /// whether an enemy is locked.
    /// </summary>
    private void UpdateUI()
    {
        Vector3 dstPos = finalLookPos;
        Vector3 lastUIPos = uiAim.transform.position;
        if (uiAim.activeSelf)
        {

            Vector3 miscUIPos = Common.TransformWorldToUIPos(dstPos, Vector3.zero);
            if (sniperMode)
            {
                uiAim.transform.position = Common.LerpUIPos(lastUIPos, miscUIPos, 0.1f);
            }
            else
            {
                uiAim.transform.position = Common.LerpUIPos(lastUIPos, miscUIPos, 2f);
            }
        }

        if (accuracy != null && targetTank.isPlayer)
        {
            bool locked = false;
            if (lockedTankObject != null) locked = true;
            accuracy.Update(sniperMode, dstPos, (uiAim.transform.position - lastUIPos).magnitude, locked);
        }
    }

    public float paotaSpd = 60f;
    public float uiSpd = 10f;


    /// <summary>
    /// Only the player's gun and turret are aimed, both at gunLookPos.
    /// </summary>
    void UpdateGun()
    {
        if (targetTank.isPlayer)
        {
            TankPart_Gun gun = targetTank.GetChildPart(TankPartEnum.gun) as TankPart_Gun;
            gun.SetLookAt(gunLookPos);
        }
    }
    void UpdateTurret()
    {
        if (targetTank.isPlayer)
        {
            TankPart_Turret turret = targetTank.GetChildPart(TankPartEnum.turret) as TankPart_Turret;
            turret.SetLookAt(gunLookPos);
        }
    }

    /// <summary>
    /// toggle the player's snipe mode
    /// </summary>
    public void SetSnipeMode()
    {
        // Entering sniper mode stores the pitch, hides terrain details and shows the overlay.
        // Leaving restores the pitch, reapplies the terrain detail setting, hides the overlay and
        // resets the trees.
        sniperMode = !sniperMode;
        if (sniperMode)
        {
            lastCamX = camDummy.transform.localEulerAngles.x;
            Terrain.activeTerrain.detailObjectDistance = 0;
            UIBattle.instance.snipeBG.alpha = 1;
        }
        else
        {
            Vector3 cacheEu = camDummy.transform.localEulerAngles;
            cacheEu.x = lastCamX;
            camDummy.transform.localEulerAngles = cacheEu;

            BattleSettings.ProcessInBattleSetting(BattleSettings.type.terrainDetail);
            UIBattle.instance.snipeBG.alpha = 0;
            SceneTree.ResetTrees();
        }
        UIBattleTankDirection.Activate(sniperMode);
        // Zeroing releaseSnipeFOV and calling GetFov(true) applies the new zoom at once, without
        // waiting for the 0.5 s throttle.
        releaseSnipeFOV = 0; 
		SetSnipeMode(sniperMode);
        GetFov(true);

        accuracy.SetSnipe();

        if(Arrow.instance)
        {
            Arrow.instance.ShowArrows(!sniperMode);
        }
        
    }

    /// <summary>
    /// Hides the tank body renderers in sniper mode, skipping null entries. On entering, if the aim
    /// point is at least 10 units from the sniper dummy, the camera jumps to the dummy and faces a
    /// point 2 units toward gunLookPos; closer targets keep the current camera.
    /// </summary>
    void SetSnipeMode(bool b)
    {
        Renderer[] renderers = targetTank.bodyRenderers;
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].enabled = !b;
            }
        }
        sniperMode = b;

        if (b)
        {

            Vector3 lookpos = gunLookPos - snipeRotDummy.transform.position;
            lookpos = lookpos.normalized * 2 + snipeRotDummy.transform.position;

            float dis = Vector3.Distance(snipeRotDummy.transform.position, gunLookPos);
            if (dis >= 10)
            {
                camDummy.position = snipeRotDummy.transform.position;
                camDummy.LookAt(lookpos);
            }


        }

        // Sound variant 1 plays on entering and 2 on leaving.
        BattleSoundManager.PlaySniperMode(targetTank, !b ? 2 : 1);

    }

    /// <summary>
    /// Static, so every instance shares them. lockSensitive is compared against |x| of a tank's UI
    /// position.
    /// </summary>
    public static float camSensitive = 1f;
    public static float snipeCamSensitive = 1f;
    public static float camLockedSensitive = 1f;
    public static float lockSensitive = 1f;

    /// <summary>
    /// Created in SetTarget under paota at paoguan's local height; it is the sniper view origin.
    /// </summary>
    protected GameObject snipeRotDummy = null;
    protected float lastCamX = 0f;
    
    private int treeLayer;


    bool lastCanFire = true;
	public float distanceBetweenGunTarget = 0f;
	/// <summary>
	/// Static, and true only on frames where MoveCamera ran.
	/// </summary>
	public static bool dragingCamera = false;
    /// <summary>
    /// Reassigning the same target does nothing. The old rigidbody loses interpolation, and only a
    /// player target gets Interpolate. Only the first player target builds accuracy and runs Init.
    /// Every other call, including a later player target, clears the lock, leaves sniper mode,
    /// hides the crosshair and enters freeCam. The camera is then reset at its current rotation and
    /// distance.
    /// </summary>
    public void SetTarget(TankBase target)
    {
        if (target == targetTank) return;

        lookY = 0f;

        if (targetTank != null)
        {
            targetRigidbody.interpolation = RigidbodyInterpolation.None;
        }
        targetTank = target;
        targetRigidbody = targetTank.GetComponent<Rigidbody>();

        if (target.isPlayer)
        {
            targetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        }else
        {
            targetRigidbody.interpolation = RigidbodyInterpolation.None;
        }

        TankParts tankParts = targetTank.tankParts;
        paota = tankParts.paota;
        // A new dummy object is made on every target change.
        snipeRotDummy = new GameObject("paoguan");
        Common.AddToParent(snipeRotDummy.transform, paota.transform);
        Vector3 pos = snipeRotDummy.transform.localPosition;
        pos.y = tankParts.paoguan.transform.localPosition.y;
        snipeRotDummy.transform.localPosition = pos;
        paoguan = tankParts.paoguan;
        UpdateTankProperty();



        if (target.isPlayer && !inited)
        {
            accuracy = new TurrentAccuracy(target, uiAim);
            Init();
           

        }
        else
        {
            lockedTankObject = null;
            SetSnipeMode(false);

			uiAim.SetActive(false);
            
            
            SetState(State.freeCam);

        }


        Vector3 lookPos = cameraLookPos;
        Vector3 campos = lookPos + (camDummy.rotation * lookVec).normalized * camCurrentDist;
        camDummy.transform.position = campos;
        camDummy.LookAt(lookPos);
        playerUIPos = Common.TransformWorldToUIPos(target.GetDummy("d_hit").transform.position, Vector3.zero);
    }

    /// <summary>
    /// Runs every frame. The camera limits only ever widen: an elevation of 25 against a limit of
    /// 20 sets the limit to 26.25, and the next frame leaves it there.
    /// </summary>
    private void UpdateTankProperty()
    {
        paotaSpd = targetTank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretRotateSpeed);
        gunElevation = targetTank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretUpAngel);
        gunDepression = targetTank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_TurretDownAngel);

        if (gunElevation > camXUpLimit)
        {
            camXUpLimit = gunElevation * 1.05f;
        }
        if (gunDepression > camXDownLimit)
        {
            camXDownLimit = gunDepression * 1.05f;
        }
    }

    /// <summary>
    /// Lazily adds the component to the level manager's object and returns null if there is none.
    /// It wires the UI camera, uses the main camera as camDummy and applies BattleEnv's FOV.
    /// </summary>
    public static UIAiming Instance()
    {
        if (instance != null) return instance;
        if (LevelManagerBase.instance == null) return null;
        instance = LevelManagerBase.instance.gameObject.AddComponent<UIAiming>();
        instance.camera = SystemLoader.uiCamera.gameObject.GetComponent<Camera>();
        instance.camDummy = Camera.main.transform;
        instance.defaultFov = BattleEnv.instance.camFOV;
        Camera.main.fieldOfView = instance.defaultFov;
		return instance;
    }

    public void SetUI(GameObject go)
    {
        uiAim = go;
    }

}
