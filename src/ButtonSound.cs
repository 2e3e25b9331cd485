/*
 * Plays the Sound clip through AudioManager when the GameObject receives OnClick, skipping null
 * names.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

    public string Sound = "UI_Click_Default";
    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        if (Sound != null)
        {
            AudioManager.Instance.PlaySound(Sound, this.gameObject);
        }
    }
}
