/*
 * Writes the slider's value to this object's label with two decimals, as in "0.50", whenever the
 * value changes.
 */
using UnityEngine;

public class UISliderValue : MonoBehaviour {

    public UISlider slider;
    private float currentVal;
    protected UILabel label;

    void Awake() {
        label = gameObject.GetComponent<UILabel>();
    }
	void Update () {
        if (slider.value != currentVal) {
            currentVal = slider.value;
            label.text = string.Format("{0:F2}",currentVal);
        }
	}
}
