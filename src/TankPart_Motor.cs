/*
 * Drives one tank's movement, sound and collision reactions on top of Unity physics. Callers feed
 * throttle, steering, reverse and speed-limit inputs through the setters. FixedUpdate turns them
 * into a gear-based target speed (UpdateAccl), a push force (Move) and a yaw change (Rotate),
 * while Update derives the climb angle and slope factor that feed the next target speed and
 * throttles sound updates. currentSpeed is the commanded speed shared by all of these, and it is
 * re-synced to the rigidbody velocity when the tank idles, is airborne or collides. Init should
 * run before the per-frame methods, since it fills the gear table and creates the state event that
 * the sound code passes on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TankPart_Motor : APart
{
	///sound
	private const float ID_SPEED_RATE = 3.6f;
	private const float ID_SpatialBlend = 0.7f;

	/// <summary>
	/// MoveForward switches to start while throttle is non-zero and back to stop when it is zero;
	/// Broke forces stop.
	/// </summary>
	public enum State
	{
		start,
		stop
	}

	public State state = State.stop;

	protected TankBase tank;

	/// <summary>
	/// Set from the TankAnimation component added in the constructor; MoveForward writes the drive
	/// direction into it.
	/// </summary>
	TankAnimation ta = null;

	/// <summary>
	/// Filled by InitGearSpeed and UpdateParameters; UpdateParameters caps it at 90.
	/// </summary>
	public float maxSpeed;
	/// <summary>
	/// Climb angle in degrees at which the slope factor in UpdatePhysics reaches zero;
	/// UpdateParameters sets it to 36.
	/// </summary>
	float stopAngle;
	public float rotSpeed;
	public float currentRotSpeed;
	public bool reverse;
	/// <summary>
	/// Commanded speed, not always the real one: UpdateAccl ramps it by gear, and idling, air time
	/// and collisions reset it to the rigidbody's speed.
	/// </summary>
	public float currentSpeed;
	protected float motorAccl;
	public float currentAccel;

	/// <summary>
	/// Product of the slope factor and forwardF, written by UpdatePhysics and read by UpdateAccl as
	/// a fraction of the reduced maxSpeed.
	/// </summary>
	protected float speedFactor;

	//换挡时间
	protected float changeDirTime;
	/// <summary>
	/// Speed at the moment a reverse change began; changeDirTime is that moment and dirTime the
	/// delay before reverse flips, during which UpdateAccl bleeds speed to zero.
	/// </summary>
	protected float changeDirSpeed;
	protected float dirTime;

	Transform paqiguan1;
	Transform paqiguan2;


	/// <summary>
	/// Body that forces and rotations act on. It starts as the tank's own rigidbody; ConfigSpring
	/// swaps it for the spring object's rigidbody.
	/// </summary>
	protected Rigidbody rig;
	protected bool isSteering = false;

	//前进后退
	protected float forwardF = 0;
	float targetBodyRoll;

	/// <summary>
	/// Steering input; NormalRotate ignores magnitudes up to 0.25, and UpdateAccl cuts top speed
	/// above 0.5.
	/// </summary>
	public float rotateF = 0;

	//look rotate target
	protected Vector3 lookRotateTarget = Vector3.zero;

	public SoundStateMachine engineState = new SoundStateMachine();
	SoundStateMachine treadState = new SoundStateMachine();

	private float enginePitch = 1.0f;
	/// <summary>
	/// Time of the last sound refresh, used by UpdateSound to throttle itself.
	/// </summary>
	private float lastUpdateSoundTK = Time.time;

	ParticleSystem exhaustEffect;

	//飞机
	bool aired;

	/// <summary>
	/// Set by SetRotate whenever the steering magnitude exceeds 0.6.
	/// </summary>
	public bool hardRot;
	public bool hardAccl;

	//refuck 坦克向前冲
	protected float stopRollTime;

	protected AudioObject engineSound; // 修改为统一的声音播放支持组件
	protected AudioObject trackSound; // 防止战车启动后无声
	Transform transformSound;

	ParticleSystem smoke;

	int groundLayer;

	//refuck 保证坐起正常但是身体晃动,class spring.空对象绑定刚体
	protected GameObject springDummy;
	//坦克的质量
	float tankMass;
	SpringJoint[] springs;
	//连接坦克和轮子的弹簧组
	public GameObject springObject;
	/// <summary>
	/// The tank's own rigidbody. It is the same object as rig unless ConfigSpring has built the
	/// spring rig.
	/// </summary>
	Rigidbody tankRig;

	public float movedDistance;
	public TrailRenderer trackTrail1;
	public TrailRenderer trackTrail2;
	protected Vector3 lastPos = Vector3.zero;
	protected TerrainType lastTerrainType = TerrainType.rock;
	protected float climbAngle;
	protected float bodyY = 0;
	protected float lastSpeed;


	//终点速度
	float limitedSpeed = -1;

	/// <summary>
	/// True while a reverse change is scheduled, so SetReverse ignores further requests until the
	/// coroutine finishes.
	/// </summary>
	bool changingDir;
	Coroutine stopCo;

	/// <summary>
	/// Only the y component is used, as a per-step yaw delta in degrees.
	/// </summary>
	Vector3 rotVec = Vector3.zero;

	/// <summary>
	/// Upper bounds of gears 0–2 as fractions of maxSpeed; the last entry is the top of gear 3.
	/// </summary>
	float[] gearSpeedRatio = new float[] { 0.3f, 0.6f, 0.8f, 1.0f };
	/// <summary>
	/// Speed gained per unit of energy in each gear, filled by InitGearSpeed.
	/// </summary>
	float[] gearAccel = new float[4];
	float exhaustTime;
	int currentGear;
	protected float targetSpeed;

	StateEvent stateEvent;
	/// <summary>
	/// Acceleration that Move turns into force, computed in UpdateAccl and clamped to zero or
	/// above.
	/// </summary>
	float rigAccl;
	public ContactPoint lastContactStaticPosition;
	/// <summary>
	/// Stamped by LogContact once a recorded contact has lasted 2 seconds.
	/// </summary>
	public float lastContactStaticTime;
	Coroutine collisionCo;
	/// <summary>
	/// Earliest time OnCollideTank will handle another tank hit, giving it a 1-second cooldown.
	/// </summary>
	float collideTankTime;

	#region 构造&析构

	/// <summary>
	/// Binds the part to the parent's TankBase and tunes the rigidbody. It then pitches the tank to
	/// match the ground, starts the engine-start sound and adds track trails.
	/// </summary>
	public TankPart_Motor(Transform t, IPart parent)
		: base(t, parent)
		{
			var env = BattleEnv.instance;
			tank = parent.GetTransform().gameObject.GetComponent<TankBase>();

			ta = tank.gameObject.AddComponent<TankAnimation>() as TankAnimation;

			tank.visual = ta;

			tankRig = t.GetComponent<Rigidbody>();
			tankMass = tankRig.mass;

			SetType(TankPartEnum.motor);
			rig = t.GetComponent<Rigidbody>();
			// rig and tankRig refer to the same body here; only ConfigSpring separates them.
			tankRig = rig;

			var cm = rig.centerOfMass; //坦克重心 坦克碰撞时只是运用了底盘碰撞体
			// Shifts the centre of mass vertically by a configured amount, which changes how
			// readily the hull tips on slopes and impacts.
			cm.y += env.centerOfMassY;
			rig.centerOfMass = cm;


			fixedUpdate = true;
			rig.angularDrag = env.tankSpringEularDrag;

			if (tank.isPlayer)
			{
				rig.interpolation = RigidbodyInterpolation.Interpolate;
			}

			rig.drag = env.drag;

			rig.useGravity = true;

			// Samples terrain height 4 units ahead and behind and looks from one point to the
			// other, so the hull pitches to the slope and keeps its yaw. A front point 1 unit
			// higher gives about 7 degrees nose-up.
			var tmp = tank.transform.position + transform.forward * 4;

			tmp.y = Terrain.activeTerrain.SampleHeight(tmp);

			var tmp1 = tank.transform.position - transform.forward * 4;

			tmp1.y = Terrain.activeTerrain.SampleHeight(tmp1);

			tank.transform.rotation = Quaternion.LookRotation(tmp - tmp1);
			transformSound = tank.transform;
			engineSound = BattleSoundManager.PlayEngineStart(transformSound, tank);

			//init
			if (!LevelManager_Guide.guiding)
			{
				// During guidance the rigidbody keeps its kinematic setting, so nothing moves it
				// until ActiveRigidbody is called.
				tankRig.isKinematic = false;
			}

			AddTrackTrails();
		}
	#endregion

	#region 移动设置

	public void SetLookRotate(Vector3 v)
	{
		lookRotateTarget = v;
	}

	/// <summary>
	/// Stores steering input and flags hard steering above 0.6 in magnitude.
	/// </summary>
	public void SetRotate(float f)
	{
		rotateF = f;
		hardRot = false;

		if (Mathf.Abs(rotateF) > 0.6f)
		{
			hardRot = true;
		}
	}

	public void SetForward(float f)
	{
		// On releasing the throttle, body roll keeps running for currentSpeed/10 + 0.4 seconds; at
		// a speed of 8 that is 1.2 seconds.
		if (forwardF != f && f == 0)
		{
			stopRollTime = Time.time + currentSpeed / 10 + 0.4f;
		}

		if (f != 0)
		{
			stopRollTime = float.MaxValue;
		}

		forwardF = f;
	}

	public float GetForward()
	{
		return forwardF;
	}
	#endregion

	#region 初始化,更新

	/** 
*  刷新坦克速度、加速度等参数
*/
	public override void Init()
	{
		// Bit mask of the Ground and Default layers, used by the linecasts in Update.
		groundLayer = (1 << (int)LayerMask.NameToLayer("Ground")) | (1 << (int)LayerMask.NameToLayer("Default"));

		if (parent != null)
		{
			tank = parent.GetTransform().gameObject.GetComponent<TankBase>();
		}

		GameObject smokeEffect = null;

		// Dust is only created off snow; on snow smoke stays null and TurnOnSmoke does nothing.
		if (SceneTexture.instance.mainTerrainType != TerrainType.snow)
		{
			smokeEffect = Common.GenerateResource("Effect/new/smoke_sand", ObjectState.State.Normal);
			Common.AddToParent(smokeEffect.transform, tank.transform);

			smoke = smokeEffect.GetComponentInChildren<ParticleSystem>();
		}

		if (tank.isPlayer)
		{
			// Exhaust for the player only: placed half a tank length behind centre and at 20% of
			// the height, then turned to face backward.
			smokeEffect = Common.GenerateResource("Effect/new/tankExhaust", ObjectState.State.Normal);

			//position
			smokeEffect.transform.position = tank.transform.position - tank.transform.forward * tank.tankLength * 0.5f + transform.up * tank.tankHeight * 0.2f;
			//parent
			smokeEffect.transform.parent = tank.transform;
			//rotation
			smokeEffect.transform.localEulerAngles = new Vector3(0, -180, 0);

			exhaustEffect = smokeEffect.GetComponent<ParticleSystem>();
		}

		InitGearSpeed();

		//碾压树木
		lastPos = transform.position;

		//不能遗忘
		stateEvent = new StateEvent { tankMotor = this };
	}
	#endregion

	/// <summary>
	/// true makes the body simulated, false freezes it as kinematic; player tanks also get the same
	/// setting on their TankBase's rigidbody.
	/// </summary>
	public void ActiveRigidbody(bool b)
	{
		//enable kinematic>关闭刚体,保证坦克僵直状态不被影响
		if (tank.isPlayer)
		{
			tank.GetComponent<Rigidbody>().isKinematic = !b;
		}

		rig.isKinematic = !b;
	}

	/// <summary>
	/// Builds a sprung suspension. A spring object carries a collider-only copy of the track, its
	/// SpringJoints pull on the tank's rigidbody, and the wheels and track are moved under a dummy
	/// that follows the spring object in Update.
	/// </summary>
	private void ConfigSpring(Transform t)
	{
		BattleEnv env = BattleEnv.instance;
		Vector3 tmp = Vector3.zero;

		//主题mesh
		var chengti = tank.tankParts.cheshen;
		var cb = chengti.GetComponent<BoxCollider>();
		//弹簧对象
		springObject = Common.GenerateResource("spring", ObjectState.State.Normal);
		springObject.transform.position = tank.transform.position;
		springObject.transform.rotation = tank.transform.rotation;
		springObject.transform.localScale = tank.transform.localScale;

		//空对象
		springDummy = new GameObject("dummy");

		springDummy.transform.position = tank.transform.position;
		springDummy.transform.rotation = tank.transform.rotation;
		springDummy.transform.localScale = tank.transform.localScale;

		// The dummy is a child of the tank, and Update moves it to follow the spring object,
		// carrying the reparented wheels and track with it.
		springDummy.transform.parent = tank.transform;

		foreach (GameObject go in tank.tankParts.wheels)
		{
			go.transform.parent = springDummy.transform;
		}
		// The copy keeps only its collider, with the tank physics material. The original track's
		// collider is disabled so only the copy touches the ground.
		var g = (GameObject)UnityEngine.Object.Instantiate(tank.tankParts.lvdai, tank.tankParts.lvdai.transform.position, tank.tankParts.lvdai.transform.rotation);
		UnityEngine.Object.Destroy(g.GetComponent<MeshRenderer>());
		g.transform.parent = springObject.transform;
		g.GetComponent<Collider>().sharedMaterial = BattleEnv.instance.tankPhysics;

		tank.tankParts.lvdai.transform.parent = springDummy.transform;

		tank.tankParts.lvdai.GetComponent<Collider>().enabled = false;
		float scale = tank.tankParts.lvdai.transform.localScale.x;
		springs = springObject.GetComponents<SpringJoint>();

		foreach (SpringJoint s in springs)
		{
			s.connectedBody = tankRig;

			// Stiffness is split evenly across the joints: with mass 1000, tankSpring 2 and 4
			// joints each gets 50000.
			s.spring = tankMass * 100 * env.tankSpring / springs.Length;

			tmp = s.anchor;
			// Keeps the sign of the prefab anchor and sets its size from the hull box collider,
			// putting each joint at a corner. Anchor x of -0.3 with box width 3 and unit scales
			// becomes -1.5.
			tmp.x = tmp.x / Mathf.Abs(tmp.x) * cb.size.x * 0.5f * env.tankSpringXScale * scale;
			tmp.z = tmp.z / Mathf.Abs(tmp.z) * cb.size.z * 0.5f * env.tankSpringZScale * scale;
			tmp.z = tmp.z + cb.center.z;
			tmp.y = env.tankSpringConnectOffset;
			s.anchor = tmp;
			tmp = s.connectedAnchor;
			tmp.x = tmp.x / Mathf.Abs(tmp.x) * cb.size.x * 0.5f * env.tankSpringXScale * scale;
			tmp.z = tmp.z / Mathf.Abs(tmp.z) * cb.size.z * 0.5f * env.tankSpringXScale * scale;
			tmp.z = tmp.z + cb.center.z;
			// The connected anchor sits tankSpringMaxDistance lower than the anchor.
			tmp.y = env.tankSpringConnectOffset - env.tankSpringMaxDistance;
			s.connectedAnchor = tmp;
			s.minDistance = env.tankSpringMimDistance;
			s.maxDistance = env.tankSpringMaxDistance;

			s.damper = env.tankSpringDamper;
			s.enablePreprocessing = true;
		}

		// From here on forces and rotations go to the spring object's body. Mass is split by
		// tankSpringMass (0.3 of 1000 gives 300 and 700), and the tank body loses gravity.
		rig = springObject.GetComponent<Rigidbody>();
		rig.interpolation = RigidbodyInterpolation.Interpolate;
		rig.mass = tankMass * env.tankSpringMass;

		tankRig.mass = tankMass * (1 - env.tankSpringMass);
		tankRig.useGravity = false;

		// Pitches the spring object to the terrain the same way the constructor pitches the tank.
		var tmp2 = tank.transform.position + transform.forward * 4;
		tmp2.y = Terrain.activeTerrain.SampleHeight(tmp2);
		var tmp3 = tank.transform.position - transform.forward * 4;
		tmp3.y = Terrain.activeTerrain.SampleHeight(tmp3);

		springObject.transform.rotation = Quaternion.LookRotation(tmp2 - tmp3);
	}

	/// <summary>
	/// Adds one trail per side under the track object. Each is offset by half the tank width minus
	/// half the trail width, then its width is scaled by half the tank width; width 3 and trail 0.4
	/// give x of ±1.3 and a width of 0.6.
	/// </summary>
	protected void AddTrackTrails()
	{
		var tmp = Common.GenerateResource("Effect/TrackTrail", ObjectState.State.Normal);
		tmp.transform.parent = tank.tankParts.lvdai.transform;

		var tmp1 = Common.GenerateResource("Effect/TrackTrail", ObjectState.State.Normal);
		tmp1.transform.parent = tank.tankParts.lvdai.transform;

		trackTrail1 = tmp.GetComponent<TrailRenderer>();

		trackTrail2 = tmp1.GetComponent<TrailRenderer>();

		tmp.transform.localPosition = new Vector3(tank.tankWidth * 0.5f - trackTrail1.startWidth * 0.5f, 0, 0);
		tmp1.transform.localPosition = new Vector3(-1 * (tank.tankWidth * 0.5f - trackTrail1.startWidth * 0.5f), 0, 0);

		trackTrail1.startWidth *= (tank.tankWidth / 2);
		trackTrail2.startWidth *= (tank.tankWidth / 2);
	}


	/// <summary>
	/// Shows or hides both trails, skipping any that were not created.
	/// </summary>
	public void EnableTrackTrails(bool b)
	{
		if (trackTrail1 != null)
		{
			trackTrail1.gameObject.SetActive(b);
		}

		if (trackTrail2 != null)
		{
			trackTrail2.gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// Does the per-frame work: spring-dummy follow, climb angle, slope factor, drive state and
	/// sound. For the player it also checks for air time and flips the tank when ground lies above
	/// it.
	/// </summary>
	public override void Update()
	{
		// Without a level manager nothing runs, including the spring follow.
		if (LevelManagerBase.instance == null)
		{
			return;
		}

		if (springObject != null && springDummy != null)
		{
			//　由于坦克受到 弹簧装置和 dummy的 作用下　会有一定的间距，故添加　lerp过渡效果。
			var pLocal = Vector3.Lerp(springDummy.transform.position, springObject.transform.position, Time.deltaTime * 1);

			pLocal.y = springObject.transform.position.y;

			springDummy.transform.position = pLocal;

			springDummy.transform.rotation = springObject.transform.rotation;
		}

		if (!broken)
		{
			// The angle between forward and its horizontal part is the pitch; it turns negative
			// when the point ahead is lower. A forward of (0, 0.5, 0.866) gives +30.
			Vector3 worldForward = transform.forward;

			//投影到(0,0,1)
			Vector3 projectionZ = Vector3.Project(worldForward, Vector3.forward);

			//points to (1,0,0)
			Vector3 projectionX = Vector3.Project(worldForward, Vector3.right);

			//to the front of the plane
			Vector3 front = projectionZ + projectionX;

			//forward
			climbAngle = Vector3.Angle(front, worldForward);

			//local position
			var worldPos = transform.position + transform.forward;
			var worldPos1 = transform.position - transform.forward;
			if (worldPos.y < worldPos1.y)
			{
				climbAngle = -climbAngle;
			}

			// UpdatePhysics must come first because it turns climbAngle into the speedFactor used
			// by the next FixedUpdate.
			UpdatePhysics();
			MoveForward();
			UpdateSound();
		}

		if (tank.isPlayer)
		{
			aired = true;

			// A hit within 2 units above or below along the tank's up axis counts as grounded.
			if (Physics.Linecast(transform.position + transform.up * 2, transform.position + transform.up * -2, groundLayer))
			{
				aired = false;
			}

			//弯曲地面穿透判断位翻转条件
			if (aired && Physics.Linecast(transform.position, transform.position + transform.up * 4 , groundLayer))
			{
				var rot = tank.transform.localEulerAngles;

				rot.z += 180;

				tank.transform.localEulerAngles = rot;
			}
		}
	}
	//配合弹簧
	private void UpdateBodyRoll(float accl)
	{
		// Converts acceleration into a hull pitch target in degrees, clamped to -3..4, with the
		// sign swapped in reverse. Braking from forward at -10 gives +4.
		if (reverse)
		{
			targetBodyRoll = Mathf.Clamp(accl, -3, 4);
		}
		else
		{
			targetBodyRoll = Mathf.Clamp(-accl, -3, 4);
		}

		// When coasting in reverse the tilt is cut to a tenth and inverted.
		if (forwardF == 0 && reverse)
		{
			targetBodyRoll *= -0.1f;
		}

		var cheti = tank.tankParts.cheshen.transform;

		var rot = cheti.localEulerAngles;

		// Eases the hull pitch toward the target at 4×deltaTime per frame.
		rot.x = Mathf.LerpAngle(rot.x, targetBodyRoll, Time.deltaTime * 4);

		cheti.localEulerAngles = rot;
	}

	private void UpdateDrags()
	{
		// In the air no drive runs, so the commanded speed follows the real velocity.
		if (aired)
		{
			currentSpeed = rig.velocity.magnitude;
		}
	}

	/// <summary>
	/// Adds up the distance travelled, toggles dust at a speed of 1, and applies body roll from the
	/// frame-to-frame change in currentSpeed.
	/// </summary>
	public override void LateUpdate()
	{
		movedDistance += (transform.position - lastPos).magnitude;
		lastPos = transform.position;

		if (currentSpeed < 1)
		{
			TurnOnSmoke(false);
		}
		else
		{
			TurnOnSmoke(true);
		}

		//refuck 坦克向前冲,增加坦克正对行驶方向倾角
		if (Time.time < stopRollTime)
		{
			// Acceleration per second from this frame's speed change; lastSpeed is only updated
			// inside this window.
			float df = currentSpeed - lastSpeed;
			float accl = df / Time.deltaTime;
			UpdateBodyRoll(accl);

			lastSpeed = currentSpeed;
		}
	}

	private void TurnOnSmoke(bool b)
	{
		if (smoke != null)
		{
			// Only writes the emission module when the state changes.
			if (smoke.emission.enabled != b)
			{
				var e = smoke.emission;

				e.enabled = b;
			}
		}
	}
	#region 取方法
	/// <summary>
	/// Speed in attribute units, e.g. an internal 10 returns 36.
	/// </summary>
	public float GetCurrentSpeed()
	{
		return currentSpeed * ID_SPEED_RATE;
	}
	#endregion
	public void SetLimitedSpeed(float f)
	{
		limitedSpeed = f;
	}

	/// <summary>
	/// Updates only the drive state and animation direction; the force itself is applied in Move.
	/// </summary>
	private void MoveForward()
	{
		//踩刹车 : 坦克节流阀向后移动,后输出轴制动两个主动轮
		//加速,坦克节流阀向前移动,向后输出轴定量旋转,两个主动轮加速旋转
		if (forwardF != 0)
		{
			float rd = 1;

			if (reverse)
			{
				rd = -1;
			}

			if (state == State.stop)
			{
				state = State.start;
			}

			switch (state)
			{
				case State.start:
					ta.reverseDir = rd;
					break;
			}
		}
		else
		{
			if (state == State.start)
			{
				state = State.stop;
			}
		}
	}

	/// <summary>
	/// Schedules a switch of driving direction after a delay that grows with speed:
	/// currentSpeed/10×0.5 + 0.1 seconds, so 0.5 s at speed 8. The reverse UI is updated on every
	/// call.
	/// </summary>
	public void SetReverse(bool b)
	{
		if (b != reverse && !changingDir)
		{
			changingDir = true;
			changeDirTime = Time.time;
			changeDirSpeed = currentSpeed;

			SetReverse(currentSpeed / 10 * 0.5f + 0.1f , b);
		}

		if (UIBattle.instance && tank.isPlayer)
		{
			UIBattle.instance.ShowReverseUI(b);
		}
	}

	/// <summary>
	/// Runs on the tank's MonoBehaviour; flips reverse after the delay and clears the pending flag.
	/// </summary>
	IEnumerator _SetReverse(float f, bool b)
	{
		yield return new WaitForSeconds(f);
		reverse = b;
		changingDir = false;
	}

	/// <summary>
	/// dirTime is also the window in which UpdateAccl slows the tank. Any pending switch is stopped
	/// first, so only the latest one completes.
	/// </summary>
	void SetReverse(float f, bool b)
	{
		dirTime = f;
		//重置transmission
		if (stopCo != null)
		{
			tank.StopCoroutine(stopCo);
		}

		stopCo = tank.StartCoroutine(_SetReverse(f, b));
	}

	#region 加速计算
	public float GetRotateSpeed()
	{
		return currentRotSpeed;
	}
	#endregion

	#region 响应
	/// <summary>
	/// Rate-based steering. The target yaw per physics step is rotSpeed×fixedDeltaTime×rotateF,
	/// mirrored in reverse, and currentRotSpeed eases toward it faster the larger the gap. rotSpeed
	/// 30, step 0.02 and full input give 0.6 degrees a step.
	/// </summary>
	protected void NormalRotate()
	{
		float rd = 0;
		isSteering = false;

		if (rotateF != 0 && Mathf.Abs(rotateF) > 0.25f)
		{
			float tmp = rotSpeed * Time.fixedDeltaTime * rotateF;

			float rotSpeedRandom = Mathf.Abs(currentRotSpeed - tmp) * 10;
			isSteering = true;
			rd = 1;

			if (reverse)
			{
				rd = -1;
			}

			currentRotSpeed = Mathf.Lerp(currentRotSpeed, tmp * rd, Time.fixedDeltaTime * rotSpeedRandom);

			rotVec.y = currentRotSpeed;

			if (TankSteeringDirIndication.GetInstance() != null)
			{
				TankSteeringDirIndication.GetInstance().SetReverse(false);
			}
		}
		else
		{
			// With no steering the turn decays toward zero at 8×fixedDeltaTime.
			currentRotSpeed = Mathf.Lerp(currentRotSpeed, 0, Time.fixedDeltaTime * 8);
			rotVec.y = currentRotSpeed;
		}

		Quaternion q = Quaternion.Euler(rotVec);

		// Applied as a yaw delta in local space, so the hull turns about its own up axis on
		// slopes.
		rig.MoveRotation(rig.rotation * q);
	}

	/// <summary>
	/// Joystick steering. The stick is turned by the camera yaw, a point 5 units away in the hull's
	/// forward/right plane is aimed at, and the hull rotates toward it at a limited rate. A turn of
	/// more than 120 degrees requests a direction change instead.
	/// </summary>
	protected void SimpleRotate()
	{
		bool canReverse = true;
		isSteering = false;

		if (UIJoystick.instance != null && UIJoystick.instance.GetStickAxis().magnitude != 0)
		{
			var cam = Camera.main;
			isSteering = true;
			var lerpSpeed = 1f;

			//计算目标方向
			var tmp = new Vector3(UIJoystick.instance.GetStickAxis().x, 0, UIJoystick.instance.GetStickAxis().y);

			if (reverse)
			{
				tmp = -tmp;
			}

			tmp = Quaternion.Euler(0, cam.transform.eulerAngles.y, 0) * tmp;

			//front direction
			var tt = rig.transform;
			var targetPos = tt.position + (Vector3.Project(tmp, tt.forward) + Vector3.Project(tmp, tt.right)).normalized * 5;

			Quaternion steeringLastStep = tt.rotation;

			//法线
			tt.LookAt(targetPos);

			var r = tt.localEulerAngles;
			// Yaw difference folded into 0..180, so 350 degrees counts as 10.
			var delta = Mathf.Abs(r.y - steeringLastStep.eulerAngles.y);

			if (Mathf.Abs(delta) > 180)
			{
				delta = 360 - delta;
			}

			if (delta > 120)
			{
				if (canReverse)
				{
					SetReverse(!reverse);

					tmp = new Vector3(UIJoystick.instance.GetStickAxis().x, 0, UIJoystick.instance.GetStickAxis().y);

					if (reverse)
					{
						tmp = -tmp;
					}

					tmp = Quaternion.Euler(0, cam.transform.eulerAngles.y, 0) * tmp;

					//front direction
					targetPos = tt.position + (Vector3.Project(tmp, tt.forward) + Vector3.Project(tmp, tt.right)).normalized * 5;

					tt.LookAt(targetPos);
				}
			}

			if (delta > 5)
			{
				// The rate eases toward min(delta, rotSpeed)×fixedDeltaTime and never exceeds the
				// remaining delta, then caps the RotateTowards step.
				var d = Mathf.Min(delta, rotSpeed);
				currentRotSpeed = Mathf.Lerp(currentRotSpeed, d * Time.fixedDeltaTime, Time.fixedDeltaTime * lerpSpeed);
				if (currentRotSpeed > delta) currentRotSpeed = delta;
				var rot = Quaternion.RotateTowards(steeringLastStep, tt.rotation, Mathf.Abs(currentRotSpeed));
				rig.MoveRotation(rot);
			}
			else
			{
				// Within 5 degrees the hull keeps its previous heading, undoing the LookAt.
				rig.MoveRotation(steeringLastStep);

			}
		}
		else
		{
			currentRotSpeed = Mathf.Lerp(currentRotSpeed, 0, Time.fixedDeltaTime * 20);
			rotVec.y = currentRotSpeed;

			Quaternion q = Quaternion.Euler(rotVec);

			rig.MoveRotation(rig.rotation * q);
		}
	}

	/// <summary>
	/// Player tanks steer by joystick or rate depending on the loader setting. Other tanks turn
	/// only their yaw toward lookRotateTarget at rotSpeed degrees per second, keeping pitch and
	/// roll.
	/// </summary>
	protected void Rotate()
	{
		if (tank.isPlayer)
		{
			if (!SystemLoader.Instance.standardRotate)
			{
				SimpleRotate();
			}
			else
			{
				NormalRotate();
			}
		}
		else
		{
			if (lookRotateTarget != Vector3.zero)
			{
				var target = Quaternion.LookRotation(lookRotateTarget - transform.position, transform.up);

				var selfEuler = transform.rotation.eulerAngles;
				selfEuler.y = target.eulerAngles.y;
				target = Quaternion.Euler(selfEuler);
				rig.MoveRotation(Quaternion.RotateTowards(transform.rotation, target, rotSpeed * Time.fixedDeltaTime));
			}
		}
	}
	#endregion

	/**
* edit > 刷新坦克移动参数
* param > 
* return > 
*/
	public override void UpdateParameters()
	{
		// Refreshes steering rate, top speed for the current direction and the stopping slope. Top
		// speed is capped at 90, so the value depends on reverse at call time.
		rotSpeed = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_WheelSpeed);


		if (reverse)
		{
			maxSpeed = (tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_BackSpeed) / ID_SPEED_RATE);
		}
		else
		{
			maxSpeed = (tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_ForwardSpeed) / ID_SPEED_RATE);
		}

		//设置最大速度
		if (maxSpeed > 90)
		{
			maxSpeed = 90;
		}

		stopAngle = 36;
	}

	/** 
* edit > 检测底盘船只后,换挡
*/
	public void InitGearSpeed()
	{
		// Builds per-gear acceleration from an energy model: the energy to reach a gear is
		// (maxSpeed×ratio)² × total component weight / layout efficiency×1000. Each gear's
		// acceleration is the speed it adds divided by the energy it adds.
		maxSpeed = (tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_ForwardSpeed) / ID_SPEED_RATE);
		//init gear speed,according to differ energy == quilty * maxSpeed^2
		var playerData = BattlePlayerManager.GetPlayer(tank.GetPlayerID());

		// Layout efficiency of 0.5 becomes 500.
		uint layout_energe = (uint)(tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LayoutEffic) * 1000);

		uint total_Weight = Table.TankComponentEngine.Get((uint)playerData.basic.EngineID).Weight +
			Table.TankComponentBody.Get((uint)playerData.basic.BodyID).Weight +
			Table.TankComponentTurret.Get((uint)playerData.basic.TurretID).Weight +
			Table.TankComponentGun.Get((uint)playerData.basic.GunID).Weight +
			Table.TankComponentRadio.Get((uint)playerData.basic.RadioID).Weight +
			Table.TankComponentTrack.Get((uint)playerData.basic.TrackID).Weight;

		float lastEngerg = 0;

		for (int i = 0; i < 4; i++)
		{
			// With maxSpeed 10, weight 1000 and efficiency 500, the energies are 18, 72, 128 and
			// 200, so the gears get 3/18, 3/54, 2/56 and 2/72: lower gears accelerate harder.
			var currentEngerg = Mathf.Pow(maxSpeed * gearSpeedRatio[i], 2) * total_Weight / layout_energe * 1f;
			var df = currentEngerg;
			df -= lastEngerg;

			float df1 = 0;

			if (i == 0)
			{
				df1 = gearSpeedRatio[0] * maxSpeed;
			}
			else
			{
				df1 = (gearSpeedRatio[i] - gearSpeedRatio[i - 1]) * maxSpeed;
			}

			gearAccel[i] = df1 / df * 1f;

			lastEngerg = currentEngerg;
		}
	}

	/** 
* edit > 检测档位
* param > 
* return > 
*/
	int UpdateGear()
	{
		int result = 0;

		// Picks the gear from real speed over maxSpeed; 7 of 10 is 0.7, which is gear 2.
		var speedPrecent = rig.velocity.magnitude / maxSpeed;
		if (speedPrecent < gearSpeedRatio[0])
		{
			result = 0;
		}
		else if (speedPrecent < gearSpeedRatio[1])
		{
			result = 1;
		}
		else if (speedPrecent < gearSpeedRatio[2])
		{
			result = 2;
		}
		else
		{
			result = 3;
		}

		if (exhaustEffect != null)
		{
			// currentGear still holds the previous gear here, so a shift makes the exhaust denser
			// (alpha 0.5) for 0.2 seconds, then it drops back to 0.1.
			if (result != currentGear)
			{
				exhaustTime = Time.time + .2f;
				var c = exhaustEffect.startColor;
				c.a = 0.5f;
				exhaustEffect.startColor = c;
			}

			if (Time.time > exhaustTime)
			{
				var c = exhaustEffect.startColor;
				c.a = 0.1f;
				exhaustEffect.startColor = c;
			}
		}

		return result;
	}

	#region 计算速度，加速度 edit
	/** 
*  edit 计算速度、加速度
*/
	private void UpdateAccl()
	{
		//takenote 档位
		currentGear = UpdateGear();

		// edit 加速度根据坦克的速度来决定,模拟变速
		motorAccl = gearAccel[currentGear];

		CrewSkillManager.ProcessSkill(tank, CrewSkillEffectTypes.Accelerate, ref motorAccl);

		//后退乘2
		if (reverse)
		{
			// Reverse doubles the acceleration.
			motorAccl *= 2;
		}

		//takenote　方向盘转动时速度减小
		float turnMaxSpeed = maxSpeed;
		if (Mathf.Abs(rotateF) > .5f)
		{
			// A copy of maxSpeed is reduced here, so the 0.8 cut applies once per step and does
			// not compound.
			turnMaxSpeed *= .8f;
		}

		if (limitedSpeed < 0)
		{
			targetSpeed = turnMaxSpeed * speedFactor;
		}
		else
		{
			targetSpeed = limitedSpeed;
		}

		//refuck 最大速度 : 加速服务 转向调小
		CrewSkillManager.ProcessSkill(tank, CrewSkillEffectTypes.Accelerate, ref targetSpeed);

		// During a direction change the speed is lerped from the current velocity toward zero by
		// elapsed fraction of dirTime, and the body is slowed to it directly.
		if (Time.time - changeDirTime < dirTime)
		{
			currentSpeed = Mathf.Lerp(rig.velocity.magnitude, 0, (Time.time - changeDirTime) / dirTime);

			rig.velocity = rig.velocity.normalized * currentSpeed;

			rigAccl = 0;
		}
		else
		{
			var df = rig.velocity.magnitude;

			if (forwardF != 0)
			{
				if (targetSpeed == 0)
				{
					currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, Time.fixedDeltaTime * 4);
				}
				else if (currentSpeed > targetSpeed)
				{
					currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, Time.fixedDeltaTime * 1);
				}
				else
				{
					var dd = 0.3f;
					currentSpeed += Time.fixedDeltaTime * motorAccl;
					// Accelerates by the gear rate but keeps at least 0.3 and at most the target.
					currentSpeed = Mathf.Clamp(currentSpeed, dd, targetSpeed);
					// 更改这里，是为了不让坦克在怠速时发生抖动
					if(currentSpeed > dd)
					{
						// Also caps the commanded speed at 0.3 + velocity × max(1.1,
						// climbAngle/2), so it cannot run far ahead of real speed. A velocity of 5
						// on flat ground caps it at 5.8.
						currentSpeed = Mathf.Clamp(currentSpeed, currentSpeed, dd + df * Mathf.Max(1.1f, climbAngle * 0.5f));
					}
				}

				currentAccel = motorAccl;
			}

			// The gap between commanded and real speed becomes acceleration, never negative, so
			// this force only pushes; slowing comes from drag. A gap of 0.8 at step 0.02 gives 80
			// before the limit.
			rigAccl = Mathf.Clamp((currentSpeed - df) / Time.fixedDeltaTime * 2, 0, BattleEnv.instance.tankAcclLimit);
		}
	}
	#endregion
	/**
	* 刷新坦克local物理
	*/
	public override void FixedUpdate()
	{
		var env = BattleEnv.instance;

		if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling)
		{
			//damping
			if (!broken && !aired)
			{
				if (forwardF == 0)
				{
					// Releasing the throttle raises drag to 2, and with no steering either,
					// angular drag goes to 40 so the tank stops turning.
					tankRig.drag = 2;

					if (rotateF == 0)
					{
						tankRig.angularDrag = 40;
					}
				}
				else
				{
					tankRig.drag = env.drag;
					tankRig.angularDrag = env.tankBodyEularDrag;
				}

				if (forwardF != 0)
				{
					// UpdateAccl must precede Move because Move reads the rigAccl it sets.
					UpdateAccl();
					Move();
				}
				else
				{
					//矫正速度
					currentSpeed = rig.velocity.magnitude;
				}

				Rotate();
			}

			UpdateDrags();
		}
	}

	//计算发动机混合状态
	private void UpdateGearSound(float speedPrecent)
	{
		float tmp = 0;
		float downLimit = 0.33f;
		// Splits the speed fraction into bands of 0.33: 0.5 gives 1.52, rounded up to band 2, and
		// zero counts as band 1.
		tmp = speedPrecent / downLimit;

		int currentAccel = Mathf.CeilToInt(tmp);
		if (currentAccel == 0)
		{
			currentAccel = 1;
		}

		// Idle case: stopped and no throttle. Track pitch is 0, or 0.4 while turning, and engine
		// pitch is 0.2; both branches request the same states and differ only in pitch.
		if (currentAccel == 1 && forwardF == 0 && speedPrecent < 0.1f)
		{
			if (rotateF == 0)
			{
				if (trackSound != null)
				{
					trackSound.pitch = 0;
				}

				treadState.ChangeState(SoundStateMachine.TankStateEnum.treadSpeed20, stateEvent);
			}
			else
			{
				if (trackSound != null)
				{
					trackSound.pitch = 0.4f;
				}

				treadState.ChangeState(SoundStateMachine.TankStateEnum.treadSpeed20, stateEvent);
			}

			if (engineSound != null)
			{
				engineSound.pitch = 0.2f;
			}
			engineState.ChangeState(SoundStateMachine.TankStateEnum.midrpm, stateEvent);
		}
		else
		{
			if (engineSound != null)
			{
				// Pitch rises linearly with speed fraction: at 0.5 the engine is 0.4 and the
				// tracks 0.6.
				engineSound.pitch = speedPrecent * 0.4f + 0.2f;
			}

			engineState.ChangeState(SoundStateMachine.TankStateEnum.midrpm, stateEvent);

			if (trackSound != null)
			{
				trackSound.pitch = speedPrecent * 0.4f + 0.4f;
			}

			treadState.ChangeState(SoundStateMachine.TankStateEnum.treadSpeed20, stateEvent);
		}
	}

	/// <summary>
	/// Refreshes engine and track pitch, volume and sound states at most every 0.05 s for the
	/// player and 0.5 s for others. Tanks other than the aiming target that are over 50 units from
	/// the camera are skipped and keep their last settings.
	/// </summary>
	private void UpdateSound()
	{
		// 非玩家坦克声音刷新频率 改为 0.5f
		float fixedDeltaTime = 0.5f;
		if (tank.isPlayer)
		{
			//玩家坦克声音刷新频率
			fixedDeltaTime = 0.05f;
		}

		//预防单位移动频率和fixed不统一
		if (Time.time - lastUpdateSoundTK <= fixedDeltaTime || Time.time == lastUpdateSoundTK)
		{
			return;
		}

		lastUpdateSoundTK = Time.time;

		// Speed fraction of top speed that drives the pitch curves.
		float useage = currentSpeed / maxSpeed;

		float gain = 1.0f;

		// 处理非玩家坦克远距离 声音播放问题，超过一定距离 对应Cue 都将 Stop
		bool canPlayEngineSound = true;
		if (tank != UIAiming.Instance().targetTank && Camera.main != null)
		{
			float dis = Vector3.Distance(tank.transform.position, Camera.main.transform.position);
			// 非玩家坦克 并且 距离大于 50
			if (dis > 50f)
			{
				canPlayEngineSound = false;
			}
		}

		if (canPlayEngineSound)
		{
			//发动机状态
			if (!reverse)
			{
				UpdateGearSound(useage);
			}
			else
			{
				if (engineSound != null)
				{
					engineSound.pitch = 0.5f;
				}

				engineState.ChangeState(SoundStateMachine.TankStateEnum.lowrpm, stateEvent);
			}

			var categoryVolume = AudioController.GetCategoryVolume("TankSFX");
			if (engineSound != null)
			{
				engineSound.volume = gain * categoryVolume;
			}

			if (trackSound != null)
			{
				// Track sound plays at half the engine volume, both scaled by the TankSFX category
				// volume.
				trackSound.volume = gain * 0.5f * categoryVolume;
			}

			//更新所属状态, 数据逻辑
			engineState.Update();
			treadState.Update();
		}
	}

	#region 移动计算 Move

	//力产生位移
	private void Move()
	{
		float rd = 1;

		if (reverse)
		{
			rd = -1;
		}

		var v = rig.velocity;
		var sp = v.magnitude;
		Vector3 target = Vector3.zero;

		if (sp > 1)
		{
			target = rig.velocity;
		}

		if (isSteering && rd != 0)
		{
			//目标方向与坦克面向的中间
			var targetV1 = transform.forward * rd - target.normalized * 0.95f;
			target = targetV1.normalized;
		}
		else
		{
			target = (transform.forward * rd - target.normalized * 0.5f).normalized;
		}

		rig.AddForce(tankMass * 1.2f * rigAccl * target.normalized);
	}

	#endregion

	#region 高度、坡度信息 粗糙移动模型

	/// <summary>
	/// Slope factor: climbing forward scales speed by 1 - climbAngle/stopAngle, so 18 of 36 degrees
	/// gives 0.5 and 36 or more gives 0. Reversing, the same applies when the ground behind rises.
	/// It is only recomputed while forwardF is positive, and is then scaled by forwardF.
	/// </summary>
	private void UpdatePhysics()
	{
		if (climbAngle > 0)
		{
			if (forwardF > 0)
			{
				if (reverse)
				{
					speedFactor = 1;
				}
				else
				{
					speedFactor = Mathf.Clamp(1 - climbAngle / stopAngle, 0, 1);
				}
			}
		}
		else
		{
			if (forwardF > 0)
			{
				if (reverse)
				{
					speedFactor = Mathf.Clamp(1 + climbAngle / stopAngle, 0, 1);
				}
				else
				{
					speedFactor = 1;
				}
			}
		}

		speedFactor *= forwardF;
	}
	#endregion

	//航站效果
	private System.Collections.IEnumerator LogContact()
	{
		// OnCollisionExit stops the latest run, so the time is stamped only if that contact lasts
		// 2 seconds.
		yield return new WaitForSeconds(2f);
		lastContactStaticTime = Time.time;
	}

	#region 碰撞检测 edit
	/** 
*  edit > 碰撞发生
* param > 碰撞信息(碰撞点，碰撞速度等等)
* return 空
*/
	public void OnCollisionEnter(Collision collision)
	{
		//refuck　坦克起飞,设置飞机状态或在高度上插值
		if (rig.velocity.y > 0){
			// Dropping the upward part stops the hull from being launched by the contact.
			var v = rig.velocity;
			v.y = 0;
			rig.velocity = v;
		}

		//refuck 坦克碰撞声音播放ge ji方法 & 其他坦克碰撞
		if (collision.collider.transform.root.gameObject.layer == (int)LayerMask.NameToLayer("Tank") ||
		    collision.collider.transform.root.gameObject.layer == (int)LayerMask.NameToLayer("LockedTank") ||
		    collision.collider.transform.root.gameObject.layer == (int)LayerMask.NameToLayer("PlayerTank")){

			BattleSoundManager.PlayTankCollision(tank, collision.collider.transform.gameObject.tag);

			//碰撞时矫正速度
			if (rig != null)
			{
				currentSpeed = rig.velocity.magnitude;
			}

			//撞坦克
			lastContactStaticPosition = collision.contacts[0];
			collisionCo = tank.StartCoroutine(LogContact());
		}
		else
		{
			var layer = collision.collider.gameObject.layer;

			var thag = collision.collider.gameObject.tag;

			if (layer != LayerMask.NameToLayer("Ground") && thag != "d_tree" && thag != "d_wall")
			{
				//碰到树桩
				lastContactStaticPosition = collision.contacts[0];
				collisionCo = tank.StartCoroutine(LogContact());
			}

			//撞墙
			if (thag == "House" || thag == "d_tree" || thag == "d_wall" || thag == "Debris"){
				BattleSoundManager.PlayTankCollision(tank, collision.collider.transform.gameObject.tag);
			}
		}

		//其他类碰撞
		ProcessCollision(collision);
	}
	#endregion

	#region	碰撞处理 Process - 暂定为撞击坦克的处理
	/** 
*  edit 处理非Ground对象的碰撞
*  param > 碰撞信息(碰撞点，碰撞速度等等)
*  return 空
* 
*/
	private void ProcessCollision(Collision collision)
	{
		//第一处碰撞的处理器 - 判断碰撞的类型
		if (collision.gameObject.layer == LayerMask.NameToLayer("Tank"))
		{
			//当撞上其他坦克时的处理
			OnCollideTank(collision);
		}
	}

	/// <summary>
	/// 处理坦克碰撞时的逻辑和规则
	/// </summary>
	protected void OnCollideTank(Collision collision)
	{
		// At most one hit per second is considered, and the cooldown starts even when the hit is
		// too slow to report.
		if (Time.time > collideTankTime)
		{
			// 碰撞坦克的计时器
			collideTankTime = Time.time + 1f;

			//碰撞相对速度
			float speed = collision.relativeVelocity.magnitude;

			//根据碰撞速度的不同产生不同的碰撞规则
			if (speed > 5f)
			{
				Vector3 collidePos = collision.contacts[0].point;
				TankBase op = collision.transform.root.GetComponent<TankBase>();

				//避免碰撞同组坦克
				if (op.GetGroup() == tank.GetGroup())
				{
					return;
				}
				else
				{
					//refuck 坦克碰撞乱入
					if (op.isAI | op.player.id < tank.player.id)
					{
						Message.BattleCollideReq msg = new Message.BattleCollideReq();
						// Speed is sent in hundredths as a short, so 7.25 becomes 725.
						msg.speed = (short)Mathf.RoundToInt(speed * 100);
						msg.uid0 = (int)tank.player.id;
						msg.uid1 = (int)op.player.id;
						msg.instanceID = (int)BattleServerInfoHandle.instanceID;
						msg.pos0 = (byte)tank.GetArea(collidePos);
						msg.pos1 = (byte)op.GetArea(collidePos);
						Common.SendNewProto(msg, true, false, 254);
					}
				}
			}
		}
	}

	#endregion

	#region 碰撞检测结束 edit
	/** 
*  edit > 碰撞结束
* param > 碰撞信息(碰撞点，碰撞速度等等)
* return 空
*/
	public void OnCollisionExit(Collision collision)
	{
		// Clears upward velocity and the pending contact timer, then re-syncs the commanded speed.
		var tmp = rig.velocity;
		if (tmp.y > 0)
		{
			var c = rig.velocity;
			c.y = 0;
			rig.velocity = c;
		}

		if (collisionCo != null)
		{
			tank.StopCoroutine(collisionCo);
		}


		//碰撞后矫正
		if (rig != null)
		{
			currentSpeed = rig.velocity.magnitude;
		}
	}
	#endregion


	/// <summary>
	/// If the spring rig was built, its children go back under the tank and gravity is restored
	/// before the spring object is destroyed. Sounds are then stopped and the dust effect removed.
	/// </summary>
	public override void OnDestroy()
	{
		if (springs != null)
		{
			var p = springs[0].transform;

			for (int i = 0; i < p.childCount; i++)
			{
				p.GetChild(i).transform.parent = tank.transform;
			}

			UnityEngine.Object.Destroy(p.gameObject);

			tankRig.useGravity = true;
		}

		if (engineSound != null)
		{
			engineSound.Stop();
		}

		if (trackSound != null)
		{
			trackSound.Stop();
		}

		if (smoke != null)
		{
			UnityEngine.Object.Destroy(smoke);
		}

		base.OnDestroy();
	}


	//==================
	#region 新保质量服务的坦克音效状态机
	/// <summary>
	/// 播放坦克碾压时的音效
	/// </summary>
	/// <param name="speed"> 坦克移动的速度 &lt; 2 时不播放 </param>
	public void PlayTreadSound(int speed)
	{
		if (speed < 2) return;

		// trackSound is passed by ref so BattleSoundManager can put a new AudioObject in it, which
		// the pitch and volume code then uses.
		BattleSoundManager.PlayTreadSound(ref trackSound, transformSound, tank, speed);
	}

	/// <summary>
	/// 播放坦克加速时的音效
	/// </summary>
	public void PlayEngineAccel1()
	{
		BattleSoundManager.PlayEngineAccel1(transformSound, tank, true);
	}

	/// <summary>
	/// 播放坦克减速时的音效
	/// </summary>
	public void PlayEngineDecel1()
	{
		BattleSoundManager.PlayEngineAccel1(transformSound, tank, false);
	}

	/// <summary>
	/// 播放坦克发动机怠速时的音效
	/// </summary>
	public void PlayEngineIdle()
	{
		// 原需求限定一下，除非对方坦克停止移动才去播放这个低音量的怠速音，否则都不播放
		if (engineSound != null)
		{
			// Resets engine pitch before the idle sound is played into engineSound.
			engineSound.pitch = 1.0f;
		}
		BattleSoundManager.PlayEngineIdle(ref engineSound, transformSound, tank, 0.5f);

		// 发现一个怠速播放会出现 坦克停放状态 出现的原地震动问题，这里专门 Stop掉
		if (trackSound != null)
		{
			// Track sound is stopped while idling.
			trackSound.Stop();
		}
	}

	/// <summary>
	/// 播放坦克发动机低转速时的音效
	/// </summary>
	public void PlayEngineLowrpm()
	{
		BattleSoundManager.PlayEngineLowrpm(ref engineSound, transformSound, tank, 0.5f);
	}

	/// <summary>
	/// 播放坦克发动机中转速时的音效
	/// </summary>
	public void PlayEngineMidrpm()
	{
		BattleSoundManager.PlayEngineMidrpm(ref engineSound, transformSound, tank, 0.5f);
	}

	/// <summary>
	/// 播放坦克发动机高转速时的音效
	/// </summary>
	public void PlayEngineHighrpm()
	{
		BattleSoundManager.PlayEngineHighrpm(ref engineSound, transformSound, tank, 0.5f);
	}

	/// <summary>
	/// 播放坦克转弯时的音效
	/// </summary>
	public void PlayRotate()
	{
		BattleSoundManager.PlayRotate(ref engineSound, transformSound, tank, 0.5f);
	}
	#endregion

	public override void  Broke (bool b)
	{
		base.Broke(b);
	
		// On breaking, all motion values and the body's velocity are zeroed; Update and
		// FixedUpdate then skip driving while broken.
		if(b){
			currentSpeed = 0;
			currentRotSpeed = 0;
			currentAccel = 0;
			state = State.stop;
			rig.velocity = Vector3.zero;
		}
	}

	public void AddFireForce()
	{
		if (tankRig != null && rig != null)
		{
			// Recoil pushes the tank body opposite the gun barrel, scaled by rig mass and
			// caliber/70, so a 140 caliber gives twice the push of 70.
			tankRig.AddForce(tank.dummy_paoguan.forward * -rig.mass * BattleEnv.instance.tankFireForceStrength * tank.GetGunCaliber()/70f);
		}
	}

	public void AddHitForce(TankBase tb , Vector3 pos)
	{
		if (tankRig != null && rig != null)
		{
			// Pushes along the line from the shooter's gun to the hit point and applies it at that
			// point, so off-centre hits also twist the tank.
			tankRig.AddForceAtPosition((pos - tb.dummy_paoguan.position).normalized * rig.mass * BattleEnv.instance.tankFireForceStrength*tb.GetGunCaliber()/70f,pos);
		}
	}
}
