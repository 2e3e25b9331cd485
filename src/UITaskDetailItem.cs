/*
 * Fills one tank row in the task detail list from a tank table entry. It sets the name, type,
 * level, nation sprite and icon.
 */
using UnityEngine;

public class UITaskDetailItem : MonoBehaviour 
{
	public UILabel tankName;
	public UISprite tankType;
	public UISprite tankLevel;
	public UISprite tankNation;
	
	
	public UITexture tankIcon;

	public void SetData(Table.Tank tank)
	{
		bool isgold = tank.GType == 1;
		
		tankName.text = tank.Name;
		tankType.spriteName = (isgold? "gt" : "") + tank.Type;
		// A non-gold level 5 tank gets "lv5". A gold tank (GType 1) gets "gl5" and "gt" plus its
		// type.
		tankLevel.spriteName = (isgold? "gl" : "lv") + tank.Level;
		tankNation.spriteName = tank.GetSmallIcon();
		// The object name becomes the tank ID so that UITaskDetail.OnClickTank can find the tank
		// from the clicked row.
		gameObject.name = tank.ID + "";
		tankIcon.mainTexture =  Common.LoadResource("TankIcons/" + tank.ID, tankIcon) as Texture;
	}
}
