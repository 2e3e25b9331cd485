/*
 * Holds the progress bar and the labels for one side's capture display.
 */
using UnityEngine;

public class UIBattleGroupCapture : MonoBehaviour {
	public UIProgressBar progress;
	public UILabel percentLabel;
	public UILabel timeLeft;
	public UILabel count;
}
