/*
 * Marks this part as the track type; its per-frame and parameter updates do nothing.
 */
using UnityEngine;
public class TankPart_Track : APart {
	public TankPart_Track(Transform t, IPart parent) : base(t, parent) {
		base.SetType(TankPartEnum.track);
	}

	public override void Update() {
	}

	public override void UpdateParameters() {
	}
}
