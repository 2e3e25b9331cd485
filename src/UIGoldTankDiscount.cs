/*
 * Decides when to promote a gold-priced tank and fills in a popup that offers it. Check requires a
 * finished battle, no active guide and at least two hours since the last promotion. It then picks
 * a random RechargeGift entry for a tank the player lacks, saves the current time and calls
 * CreateUI. The component shows the data entry's tank and price in Start and starts an in-app
 * purchase for the platform when buy is clicked. Its exit button works only after a delay. The
 * popup destroys itself on any game event, when the app regains focus or when exit is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGoldTankDiscount : MonoBehaviour, GameEventHandle
{
    #region members
    public UITexture tankIcon;
    public UISprite tankType;
    public UISprite tankLV;
    public UILabel tankName;
    public UILabel discountLabel;
    public UILabel priceLabel;
    public GameObject exit;
    public GameObject buy;
    public Table.RechargeGift data;

    #endregion




    #region methods
    void Awake()
    {
        // The exit click handler is bound only after two seconds.
        StartCoroutine(DelayRegButton());

        UIEventListener.Get(buy).onClick =
            delegate (GameObject go) {
                // Android uses the Android product id. Every other platform uses the iOS id.
                if (Application.platform == RuntimePlatform.Android)
                {
                    ShopGoldView.enterGoldBuy(data.IAPIDAndroid);
                }
                else
                {
                    ShopGoldView.enterGoldBuy(data.IAPIDIOS);
                }
            };
    }

    private IEnumerator DelayRegButton()
    {
        yield return new WaitForSeconds(2.0f);
        UIEventListener.Get(exit).onClick = delegate(GameObject go) {
            GameObject.Destroy(this.gameObject);
        };
    }

    public static void Check()
    {
        // No promotion is shown while a guide is active.
        if (UIGuideManager.guiding)
        {
            return;
        }

        bool pass = false;
        if (DataWrapper.Player.battleTimes >= 1)
        {
            // With no saved value the stamp is 0, which gives a very old date, so the first check
            // after a battle passes.
            long stamp = GamePlayerPrefs.GetLong("GoldTankPromoteDate", 0);
            DateTime lastPromoteDate = DateTime.FromBinary(stamp);
            DateTime now = DateTime.Now;
            TimeSpan span = now - lastPromoteDate;
            // Days is the whole days and Hours the remaining hours, so together they require at
            // least two hours since the last promotion. For example, 1h30 fails, 3h passes and 26h
            // passes through Days.
            if (span.Hours >= 2 || span.Days > 0)
            {
                pass = true;
            }
        }

        if (pass)
        {
            List<Table.RechargeGift> store = new List<Table.RechargeGift>();

            foreach (var item in Table.RechargeGift.datas)
            {
                // Candidates must have ShowInStore 0 and Type1 100, and Value1 must be a tank id
                // the player does not own yet.
                if (item.Value.ShowInStore == 0)
                {
                    if (item.Value.Type1 == 100)
                    {
                        if(DataWrapper.Player.instance.FindTank((int)item.Value.Value1) == null)
                        {
                            store.Add(item.Value);
                        }
                    }
                }
            }

            if (store.Count > 0)
            {
                // The time is saved before the UI is created, so the two-hour wait starts even if
                // creation fails.
                GamePlayerPrefs.SetLong("GoldTankPromoteDate", DateTime.Now.ToBinary(), true);
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Count-1 can be picked.
                CreateUI(store[UnityEngine.Random.Range(0, store.Count)]);
            }
        }
    }

    public static void CreateUI(Table.RechargeGift rg)
    {
        // The gift passed in is not read here, and the call shows a rewarded ad.
        UnityAds.ShowRewardedAd();
    }

    void Start()
    {
        // data must be assigned before Start runs, since every label and the icon path come from
        // it.
        Table.Tank tank = Table.Tank.Get(data.Value1);
        discountLabel.text = data.Discount + "%";
        priceLabel.text = data.Price;
        tankName.text = data.Name;
        tankLV.spriteName = "gl" + tank.Level;
        tankType.spriteName = "gt" + tank.Type;
        tankIcon.mainTexture = Common.LoadResource("TankIcons/" + data.Value1, this) as Texture;
    }

    //---------------------------------------------------------
    public void OnGameEvent(GameEventType ev, object[] args)
    {
        // Any event delivered to this handler closes the popup, whatever its type.
        GameObject.Destroy(this.gameObject);
    }
	
	void OnDestroy()
	{
		Common.Log (string.Empty);
	}

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // On regaining focus, such as after returning from a purchase screen, the popup is
            // destroyed half a second later.
            GameObject.Destroy(this.gameObject, 0.5f);
        }
    }
    #endregion
}
