using UnityEngine;

/// <summary>
/// 按 F5 全屏切换
/// </summary>
[AddComponentMenu("Common/Full Screen Option")]
public class FullScreenOption : MonoBehaviour {
    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.F5)) {
            if(Screen.fullScreen){
                // Leaving full screen always gives a 1280x720 window.
                Screen.SetResolution(1280,720,false);
            }else{
                Resolution res = Screen.currentResolution;
                // Full screen uses the monitor's current resolution.
                Screen.SetResolution(res.width,res.height,true);
            }
        }
    }
}
