using UnityEngine;

/// <summary>
/// Holder of result-screen head widget references; it has no logic of its own and its fields are
/// set in the editor.
/// </summary>
public class PVP_ResultWindow_HaoGanHead : MonoBehaviour 
{
    //根据赛制显示图片。
    public UISprite Item;

    public UISprite xinIcon;
    public UISprite xinbg;

    public UILabel hanganNameLabel;
    public UILabel addNumLabel;
    public UISprite addNumxin;

    public UILabel fuhaoLabel;

	// Use this for initialization

	void Start ()
    {
	}
	
	// Update is called once per frame

	void Update () {
	}
}
