/*
 * Shows a material slot. When open, it shows an icon with a held/total count and a quality frame;
 * when closed, it shows an add sprite with placeholder text.
 */
using UnityEngine;

public class UIAddMaterial : MonoBehaviour {

	public StringToTexture icon;
	public UILabel have;
	public UISprite kuang;
    public UISprite add;
	public bool isOpen;
    public string haveText="0";

	uint current;
	uint total;

	string white="4001";
	string green="4002";
	string blue="4003";	
	string purple="4004";
	string yellow="4005";

	public void SetContent (string iconID, uint have, uint total, int quelity)
	{
		// A total of zero shows only the held count: 3 and 10 give "3/10", while 3 and 0 give "3".
		if (total!=0)
		{
			this.have.text=have+"/"+total;
		}
		else
		{
			this.have.text=have+"";
		}

		// Quality values outside 1 to 5 keep this green frame.
		kuang.spriteName=green;
		icon.textureName= iconID;
		switch (quelity)
		{
			case 1://白色
				kuang.spriteName=white;
				break;
			case 2://绿色
				kuang.spriteName=green;
				break;
			case 3://蓝色
				kuang.spriteName=blue;
				break;
			case 4://紫色
				kuang.spriteName=purple;
				break;
			case 5://黄色
				kuang.spriteName=yellow;
				break;
		}


		current=have;
		this.total=total;


	}

	public bool Open
	{
		get{ return isOpen; }
		set{ 
			isOpen=value;
			add.gameObject.SetActive(!isOpen);
			icon.gameObject.SetActive(isOpen);
			// Opening only swaps visibility; the frame and count set by SetContent remain.
			if (!isOpen)
			{
				kuang.spriteName=white;
				have.text=haveText;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
