/*
 * Shows a short text prompt in battle that fades out. ShowAsNew sets the text and restores the
 * alphas, and Update lowers them each frame.
 */
using UnityEngine;

public class UIPromptInUIBattle : MonoBehaviour {

	/*
	 * 用于在战斗界面中显示一个小的弹窗
	 * 
	 * */

    private UILabel Lab;
    private UISprite Spt;
    /*
     * 动画显示时间 单位秒
     * 
     * */
    public float showtime = 2f;
    void Awake()
    {
        Lab = GetComponentInChildren<UILabel>();
        Spt = GetComponentInChildren<UISprite>();
    }

    /*
     * 工具提示，输入字符串
     * */
    public void ShowAsNew(string s)
    {
        gameObject.SetActive(true);
        // Without a label, nothing is set, though the object is still activated.
        if (Lab)
        {
            Lab.text = s;
            if (Spt)
            {
                Color color = Spt.color;
                color.a = 0.6f;
                Spt.color = color;
            }
            if (Lab)
            {
                Color color = Lab.color;
                color.a = 1;
                Lab.color = color;
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (Spt)
        {
            Color color = Spt.color;
            if (color.a > 0)
            {
                // The sprite loses 0.6 and the label loses 1 per showtime seconds, so both reach
                // zero together. A showtime of 2 gives 0.3 and 0.5 per second, and a showtime of 0
                // counts as 1.
                color.a -= Time.deltaTime * (0.6f/( showtime==0?1:showtime));
            }
           
            if (color.a < 0)
            {
                color.a = 0;
            }
            Spt.color = color;
        }
        if (Lab)
        {
            Color color = Lab.color;
            color.a -= Time.deltaTime * (1f / (showtime == 0 ? 1 : showtime));
            if (color.a < 0)
            {
                color.a = 0;
            }
            Lab.color = color;
        }
        
    }
}
