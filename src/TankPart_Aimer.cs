/*
 * Tracks an aim timer for the tank. SetPatameters feeds in scope state, target distance and turret
 * movement. Update turns turret movement, hull rotation speed and acceleration into a required aim
 * time. OnFire resets the timer to 1.
 */
using UnityEngine;

public class TankPart_Aimer : APart {
    public float currentAimTime;
    Circle uiAim;
    float minSize = 0.3f;
    float maxSize = 0.6f;

    TankBase tank;

	public float aimPercent=1;
	
	public float fadeout=1;
    public TankPart_Aimer(Transform t, IPart parent) : base(t, parent) {
        SetType(TankPartEnum.gun);
    }

    public override void Init()
    {
        // Reads TankBase from this part's own transform; Update uses it, so Init must run first.
        tank = transform.GetComponent<TankBase>();
    }

	public static float fov=1;

	protected bool snipe;
	protected float dist;
	protected float paotaDelta;
	protected bool locked;
	
	public void OnFire()
	{
		currentAimTime = 1;
	}
	
    public override void Update()
    {
		
		float maxDist=500;
		float minAccBase =  tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_OneHundredAccuracy);
		float aimBaseTime = tank.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_AimTime);
		
		if(dist>maxDist){
			dist = maxDist;
		}

        TankPart_Motor motor = TankPlayer.instance.motor;
		float speed = Mathf.Abs(motor.currentRotSpeed);
		float rotSpeedBase = motor.rotSpeed*Time.deltaTime;
		
		float maxPaotaDelta = 0.04f;
		if(paotaDelta>maxPaotaDelta){
			paotaDelta = maxPaotaDelta;
		}
		
		// A weighted mix; for example, a turret delta of 0.02 contributes 0.02/0.04*0.35 = 0.175.
		float t = paotaDelta/maxPaotaDelta*0.35f+speed/(rotSpeedBase)*0.35f+tank.motor.currentAccel/10*0.3f;
		 
        t *= aimBaseTime;
        // The timer only rises here; the next step shrinks it by the frame time and stops it at
        // zero.
        if(t>currentAimTime){
			currentAimTime = t;
		}

        currentAimTime -= Time.deltaTime;
        if(currentAimTime<0){
			currentAimTime = 0;
		}
		// Equals 1 when a full base aim time remains and 0 once the timer has run out.
		aimPercent = currentAimTime/aimBaseTime;
		
		float acc = minAccBase;
        float maxCircle = UIBattle.instance.aimMaxCircle;
       
		
		float p = 1;
		if(snipe){
			p = fov/4;
		}else{
			if(dist<100){
				acc *= Mathf.Clamp(dist,40,100)/100;
			}
		}
		float d = Mathf.Clamp(dist,100,maxDist)/100;

        // A distance of 250 gives 250/500 = 0.5; anything under 10 gives 10/500 = 0.02.
        fadeout = Mathf.Clamp(dist, 10, maxDist) / maxDist;
        
        p= (d*aimPercent*fov+1)*p*acc;
    }

    public override void UpdateParameters() {

    }

    public void SetPatameters(bool snipe,float dist,float pataDelta,bool locked)
	{
		this.snipe = snipe;
		this.dist = dist;
		this.paotaDelta = pataDelta;
		this.locked = locked;
	}
}
