/*
 * Fills one row of the tank-selection scroll list from a PlayerTank and manages its selection
 * highlight and repair countdown. Refresh must run before SetIndex, because SetIndex reads the
 * stored tank. SetIndex also shares two things with every other row: the parent's currentTankUI
 * and its times map, keyed by tank ID. OnClick moves the highlight to this row and passes the tank
 * to Player.ChangSelectBattleTank.
 */
using UnityEngine;
using Table;
using DataWrapper;
using System;

public class MainSelectTankItemView : UIScrollItemInterface<PlayerTank, UIMainSelectTank>, IGuide 
{
	public int index;
	private PlayerTank playerTank;
	public UITexture icon;
	public UILabel tankName;
	public UILabel extraCoin;
	public UILabel extraExp;
	public UISprite model;
	public UISprite level;
	public UISprite gmodel;
	public UISprite glevel;
	public GameObject normal;
	public GameObject golden;
	public UISprite flag;
	public UILabel state;
	public UISprite select;

	public override void Refresh(PlayerTank playerTank)
	{
		this.playerTank = playerTank;

		Tank tankData = playerTank.data;

		name = playerTank.tankId.ToString();

		icon.mainTexture = Common.LoadResource("TankIcons/" + tankData.ID.ToString(),this) as Texture;
		tankName.text = tankData.Name;

		// The coin multiplier is hidden when it is zero or equals a positive exp multiplier; with
		// coinRate 2 and expRate 2, only the exp label shows "x2".
		if (playerTank.detail.coinRate == 0 || (playerTank.detail.coinRate == playerTank.detail.expRate && playerTank.detail.coinRate > 0))
		{
			extraCoin.alpha = 0;
		}
		else
		{
			UILabel label = extraCoin;
			label.alpha = 1;
			label.text = "x" + playerTank.detail.coinRate;
		}

		if (playerTank.detail.expRate == 0)
		{
			extraExp.alpha = 0;
		}
		else
		{
			UILabel label = extraExp;
			label.alpha = 1;
			label.text = "x" + playerTank.detail.expRate;
		}
		if (tankData.GType == 0) {
			normal.SetActive (true);
			golden.SetActive (false);
			//font color is white
			model.spriteName = tankData.Type.ToString ();
			level.spriteName = "lv" + tankData.Level;
			tankName.color = Color.white;
			if( playerTank.isElite() )
			{
				model.spriteName = "nt" + tankData.Type;
			}
		} else {
			normal.SetActive (false);
			golden.SetActive (true);
			//font color is gold
			gmodel.spriteName = "gt" + tankData.Type.ToString();
			glevel.spriteName = "gl" + tankData.Level;
			tankName.color = new Color32 (0xff, 0xc6, 0x35, 0xff);
		}
		// The flag sprite comes from the first digit of the tank ID: ID 3012 gives "flag3".
		flag.spriteName = "flag" + tankData.ID.ToString().Substring(0, 1);
		string st = "修理中";
		// IdleLock shows the damage percent, or empty text when undamaged; any state other than
		// IdleLock or Battle shows the default text.
		switch (playerTank.detail.State)
		{
		case Data.TankState.IdleLock:
			if (playerTank.GetDamageRate() != 0)
			{
				st = string.Format(Common.Localized("损坏 {0}%"), playerTank.GetDamageRate());
			}
			else
			{
				st = string.Empty;
			}
			break;
		case Data.TankState.Battle:
			st = Common.Localized("在战斗中");
			break;
		default:
			st = "state unknown";
			break;
		}
		state.text = st;
	}

	public override void SetIndex(int index)
	{
		this.index = index;
		// Selection is matched by tankId against the static current ID, so whichever row shows the
		// chosen tank becomes parent.currentTankUI.
		if (UIMainSelectTank.currentTankID == playerTank.tankId)
		{
			parent.currentTankUI = this;
			select.gameObject.SetActive(true);
		}
		else
		{
			select.gameObject.SetActive(false);
		}

		string st = "修理中";

		if (playerTank.detail.State == Data.TankState.IdleLock && !playerTank.CanUse() && 
			playerTank.GetRepairCD() > 0
		)
		{
			st = string.Format(Common.Localized("修理中 {0}s"), playerTank.GetRepairCD());
			PlayerTank tank = playerTank;
			// The repeat count is the remaining seconds plus one, with each tick after a
			// one-second delay: a 5-second cooldown gives 6 ticks.
			DortaLix.ActionRepeat action = new DortaLix.ActionRepeat(playerTank.GetRepairCD() + 1, 
			                                                           new DortaLix.ActionDelay(1,()=>
			{
				if (tank != null && state != null)
				{
					if (tank.GetRepairCD() <= 0)
					{
						Debug.Log("self update");

						tank.detail.State = Data.TankState.IdleLock;
						tank.detail.DamageRate = 0;

						Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.TankInfoUpdateRsp,tank);
					}
					else
					{
						int time = tank.RepairCDCountingDown();
						// The row may have been refreshed with another tank since the timer
						// started, so the label only updates while it still shows the captured
						// tank.
						if (playerTank == tank)
						{
							st = string.Format(Common.Localized("修理中 {0}s"), time);
							state.text = st;
						}
					}
				}
			}));
			// An earlier countdown for the same tank is stopped before the new one is stored, so
			// repeated SetIndex calls leave one timer per tank in the parent map.
			if (parent.times.ContainsKey(playerTank.tankId))
			{
				Singleton<DortaLix.Timer>.Instance.Stop(parent.times[playerTank.tankId]);
				parent.times[playerTank.tankId] = action;
			}
			else
			{
				parent.times.Add(playerTank.tankId, action);
			}
			Singleton<DortaLix.Timer>.Instance.Run(action);
		}
	}

	protected void OnClick()
	{
		if (UIMainSelectTank.currentTankID != playerTank.id || UIMainSelectTank.currentTank == null)
		{
			if (parent.currentTankUI != null)
			{
				parent.currentTankUI.select.gameObject.SetActive(false);
			}
			//change
			parent.currentTankUI = this;
			parent.currentTankUI.select.gameObject.SetActive(true);
			Player.ChangSelectBattleTank(playerTank.id);
		}
	}
	void OnDestroy()
	{
		// Pairs with Refresh, which loads the icon with this component passed as its resource
		// user.
		ResManager.RemoveUser (this);
	}

	public bool OnGuide(string param)
	{
		if(param == "new" && playerTank != null && playerTank.newBuy)
		{
			return true;
		}
		return false;
	}
}
