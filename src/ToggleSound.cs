/*
 * Plays Sound on this GameObject through AudioManager each time OnChange runs, skipping a null
 * name.
 */
using UnityEngine;

/// <summary>
/// 挂载在有UIToggle组件的GameObject上,当选择haing改变时发出声音
/// </summary>
public class ToggleSound : MonoBehaviour
{
    public string Sound = "UI_Menu_Select";

    /// <summary>
    /// Looks up the UIToggle on every access.
    /// </summary>
    private UIToggle _select { get { return GetComponent<UIToggle>(); } }

	void Start () 
    {
	
	}

    void OnChange()
    {
        if(Sound != null)
        {
            AudioManager.Instance.PlaySound(Sound, this.gameObject);
        }
    }
}
