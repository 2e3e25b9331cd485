/*
 * Fills a detail popup for one container type, chosen through the static boxID that UIOpenBoxItem
 * sets before activating this object. Each enable blurs the main camera and wires the close button
 * to hide the popup. It then sets a fixed icon, caption and name per type, and the coin, gold and
 * tank texts from the OpenBoxInfo table row at boxID - 1.
 */
using UnityEngine;
using DortaLix;
public class UIOpenBoxInfo : MonoBehaviour
{
	const int ID_BOX0 = 1;
	const int ID_BOX1 = 2;
	const int ID_BOX2 = 3;

	public UISprite sprTankIcon;
	public UISprite sprCaption;
	public UILabel lblCaption;

	public UISprite sprTank;
	public UILabel lblBoxName;

	public UILabel lblCoinNum;
	public UILabel lblGoldNum;
	public UILabel lblTankName;

	public GameObject colsed;

	/// <summary>
	/// Container type 1 to 3. Show reads table row boxID - 1, so type 1 uses row 0.
	/// </summary>
	public static uint boxID = 0;
	void OnEnable()
	{
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
		Show();
	}
    void OnDisable()
    {
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
    }
	void Start()
	{
	}

	void Show()
	{
		// Assigned rather than added, so showing again replaces the handler instead of stacking
		// it.
		UIEventListener.Get(colsed).onClick = delegate(GameObject go)
		{
			gameObject.SetActive(false);
		};
		Table.OpenBoxInfo info = new Table.OpenBoxInfo();
		info = Table.OpenBoxInfo.Get((uint)(boxID - 1));
		if (boxID == 1)
		{
			// Only type 1 hides the tank sprite; types 2 and 3 show it.
			NGUITools.SetActive(sprTank.gameObject, false);
            sprTankIcon.spriteName = "box1";
            lblCaption.text = Common.Localized("普通");
			lblBoxName.text = Common.Localized("标准集装箱");
            
		}
		else if (boxID == 2)
		{
			NGUITools.SetActive(sprTank.gameObject, true);
            sprTankIcon.spriteName = "box2";
            lblCaption.text = Common.Localized("稀有");
			lblBoxName.text = Common.Localized("大型集装箱");
		}
		else if (boxID == 3)
		{
			NGUITools.SetActive(sprTank.gameObject, true);
            sprTankIcon.spriteName = "box3";
            lblCaption.text = Common.Localized("特殊");
			lblBoxName.text = Common.Localized("巨型集装箱");
		}

		// These texts come from the table row for every type, after the per-type branch.
		lblCoinNum.text = info.Descrip_Coin;
		lblGoldNum.text = info.Descrip_Gold;
		lblTankName.text = Common.Localized(info.Descrip_Tank);

	}

}
