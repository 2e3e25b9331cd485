/*
 * Runs a tank's sound states. ChangeState builds a fresh State for a TankStateEnum value and
 * ignores the request if that state's ID equals the current one. Otherwise it calls Exit on
 * previousState when one is set, stores the new state and its event, and calls Enter. Update runs
 * the current state's Execute with the stored event unless no state is set or IsStop is true. Most
 * states act only in Enter, by calling a play method on the event's tankMotor.
 */
using UnityEngine;

/// <summary>
/// GetStateID is what ChangeState compares to detect a repeat request; Enter, Execute and Exit
/// default to doing nothing.
/// </summary>
public abstract class State
{
    public abstract int GetStateID { get; }

    public virtual void Enter(StateEvent data) { }
    public virtual void Execute(StateEvent data) { }
    public virtual void Exit(StateEvent data) { }
}

public class SoundStateMachine{
	/// <summary>
	/// Each value equals the ID constant of the state GetState creates for it, except treadStop
	/// (14), which GetState maps to StateTreadIdle with ID 12.
	/// </summary>
	public enum TankStateEnum {
		none = 0,
		idle = 1,
		start = 2,
		accel1 = 3,
		accel2 = 4,
		lowrpm = 5,
		midrpm = 6,
		highrpm = 7,
		decel2 = 8,
		decel1 = 9,
		stop = 10,
		rotate = 11,
		treadIdle = 12,
		treadStart = 13,
		treadStop = 14,
		treadSpeed10 = 15,
		treadSpeed20 = 16,
		treadSpeed30 = 17,
		treadSpeed40 = 18,
		treadSpeed50 = 19,
		treadSpeed60 = 20,
		treadSpeed70 = 21
	}
	
	private State currentState;
	private State previousState;
	public State CurrentState { get { return currentState; }}
	public State PreviousState { get { return previousState; }}
	
	/// <summary>
	/// The event stored by the last accepted change; Update passes it to every Execute until the
	/// next change.
	/// </summary>
	StateEvent dataEvent;
	
	/// <summary>
	/// Pauses Execute in Update only; ChangeState still switches states and calls Enter while it is
	/// set.
	/// </summary>
	bool isStop=false;
	
	public bool IsStop {
		get { return isStop; }
		set { isStop = value;}
	}

	public SoundStateMachine () {
       
	}
	
	//根据ID 返回状态
	private State GetState(TankStateEnum state)
    {
        switch (state)
        {
            case TankStateEnum.start:       //启动
                return new StateStart();
            case TankStateEnum.idle:        //怠速
                return new StateIdle();
			case TankStateEnum.accel1:      //加速1
				return new StateAccel1();
			case TankStateEnum.accel2:      //加速2
				return new StateAccel2();
			case TankStateEnum.decel1:		//减速1
				return new StateDecel1();
            case TankStateEnum.decel2:		//减速2
                return new StateDecel2();
			case TankStateEnum.stop:		//停止
				return new StateStop();
            case TankStateEnum.lowrpm:		//低转速
                return new StateLowrpm();
            case TankStateEnum.midrpm:	    //中转速
                return new StateMidrpm();
			case TankStateEnum.highrpm:     //高转速
                return new StateHighrpm();
			case TankStateEnum.rotate:      //旋转
				return new StateRotate();
			case TankStateEnum.treadIdle:   //未移动履带
				return new StateTreadIdle();
			case TankStateEnum.treadStart:  //履带启动
				return new StateTreadStart();
            case TankStateEnum.treadStop:   //履带结束启动
                return new StateTreadIdle();
			case TankStateEnum.treadSpeed10:    //0-10
				return new StateTreadSpeed10();
			case TankStateEnum.treadSpeed20:    //10-20
				return new StateTreadSpeed20();
			case TankStateEnum.treadSpeed30:    //20-30
				return new StateTreadSpeed30();
			case TankStateEnum.treadSpeed40:    //30-40
				return new StateTreadSpeed40();
			case TankStateEnum.treadSpeed50:    //40-50
				return new StateTreadSpeed50();
			case TankStateEnum.treadSpeed60:    //50-60
				return new StateTreadSpeed60();
			case TankStateEnum.treadSpeed70:    //60-70
				return new StateTreadSpeed70();
            default:
                return new StateNone();
        }
    }

	//切换声音状态
	public void ChangeState(TankStateEnum state, StateEvent data = null, StateEvent previousData = null)
    {
        // data defaults to null, but states whose Enter plays a sound read param.tankMotor, so
        // those states need a non-null event carrying a motor.
        ChangeState(GetState(state), data, previousData);
    }

	//切换声音状态
	private void ChangeState(State state, StateEvent data, StateEvent previousData=null)
    {
		// IDs are compared rather than references because every request yields a new object.
		// Asking for lowrpm twice leaves the first StateLowrpm in place and does not replay its
		// sound, and asking for treadStop while StateTreadIdle is current is likewise ignored.
		if(currentState!=null && state.GetStateID == currentState.GetStateID){
			return;
		}
        if (previousState != null)
        {
            // Exit receives previousData, not the event given for the new state.
            previousState.Exit(previousData);
        }
        
        currentState = state;
		
		dataEvent = data;
		
        currentState.Enter(data);
    }
	
	public void Update()
    {
        if (currentState == null)
        {
            return;
        }
        if(IsStop){
            return;
        }

        // dataEvent is the same object on every call, so changes a caller makes to it after
        // ChangeState are visible to Execute.
        currentState.Execute(dataEvent);
    }
}



/// <summary>
/// ID 0; the fallback for none and for values without a case, and it does nothing on Enter.
/// </summary>
public class StateNone : State
{
    public const int ID = 0;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
    }
}

//启动状态
public class StateStart : State
{
    public const int ID = 2;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// The start state has ID 2 and plays nothing when entered.
    /// </summary>
    public override void Enter(StateEvent param)
    {
    }

}

public class StateIdle : State
{
    public const int ID = 1;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		// Requires param and its tankMotor to be non-null.
		param.tankMotor.PlayEngineIdle();
    }
}

public class StateAccel1 : State
{
    public const int ID = 3;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayEngineAccel1();
    }
}

public class StateAccel2 : State
{
    public const int ID = 4;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// Entering accel2 plays nothing.
    /// </summary>
    public override void Enter(StateEvent param)
    {
    }
}

public class StateDecel1 : State
{
    public const int ID = 9;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayEngineDecel1();
    }
}

/// <summary>
/// ID 8, yet Enter calls PlayEngineDecel1, the same sound StateDecel1 plays.
/// </summary>
public class StateDecel2 : State
{
    public const int ID = 8;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayEngineDecel1();
    }
}

public class StateLowrpm : State
{
    public const int ID = 5;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayEngineLowrpm();
    }
}

public class StateMidrpm : State
{
    public const int ID = 6;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayEngineMidrpm();
    }
}

public class StateHighrpm : State
{
    public const int ID = 7;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayEngineHighrpm();
    }
}

public class StateStop : State
{
    public const int ID = 10;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// Entering stop plays nothing.
    /// </summary>
    public override void Enter(StateEvent param)
    {
    }
}

public class StateRotate : State
{
    public const int ID = 11;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// Entering rotate plays the motor's rotate sound.
    /// </summary>
    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayRotate();
    }
}

/// <summary>
/// Reached from both treadIdle and treadStop, and passes 0 to PlayTreadSound.
/// </summary>
public class StateTreadIdle : State
{
    public const int ID = 12;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(0);
    }
}

public class StateTreadStart : State
{
    public const int ID = 13;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// Entering treadStart plays nothing.
    /// </summary>
    public override void Enter(StateEvent param)
    {
    }
}

/// <summary>
/// Each tread speed state passes the upper bound of its band to PlayTreadSound; treadSpeed30 covers
/// 20–30 per the enum's notes and passes 30.
/// </summary>
public class StateTreadSpeed10 : State
{
    public const int ID = 15;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(10);
    }
}

public class StateTreadSpeed20 : State
{
    public const int ID = 16;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
        param.tankMotor.PlayTreadSound(20);
    }
}

public class StateTreadSpeed30 : State
{
    public const int ID = 17;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(30);
    }
}

public class StateTreadSpeed40 : State
{
    public const int ID = 18;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(40);
    }
}

public class StateTreadSpeed50 : State
{
    public const int ID = 19;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(50);
    }
}

public class StateTreadSpeed60 : State
{
    public const int ID = 20;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(60);
    }
}

public class StateTreadSpeed70 : State
{
    public const int ID = 21;

    public override int GetStateID
    {
        get
        {
            return ID;
        }
    }

    public override void Enter(StateEvent param)
    {
		param.tankMotor.PlayTreadSound(70);
    }
}
