/*
 * Carries the TankPart_Motor that sound states call to play engine and tread sounds.
 */
using UnityEngine;

public class StateEvent {
	public TankPart_Motor tankMotor;
	
	public StateEvent () {
	}
}
