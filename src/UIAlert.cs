using System;
using UnityEngine;

/// <summary>
/// Spending prompts. UseGold and UseCoin ask the player to confirm a price before ok runs; when the
/// player has too little, they refuse with the "not enough" window, whose OK leads to where more can
/// be had (the shop's gold page, the coin exchange). Nothing is asked for a price of 0.
/// </summary>
public static class UIAlert
{
    public static void UseGold(uint amount, Action ok, Action cancel = null)
    {
        Use(amount, DataWrapper.Player.instance.goldNew, 1, ok, cancel, () =>
        {
            SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=2"));
        });
    }

    public static void UseCoin(uint amount, Action ok, Action cancel = null)
    {
        Use(amount, DataWrapper.Player.instance.coinNew, 2, ok, cancel, () =>
        {
            SystemLoader.LoadScenerio(EScenario.player_change_res, new Parameters("page=0"));
        });
    }

    static void Use(uint amount, uint owned, uint resourceType, Action ok, Action cancel, Action getMore)
    {
        string name = Common.GetResourceName(resourceType);
        if (owned < amount)
        {
            ShowAlert(name, (int)(amount - owned), getMore);
            return;
        }
        if (amount == 0)
        {
            if (ok != null)
            {
                ok();
            }
            return;
        }
        UIMessageBox.Show(string.Format(Common.Localized("确定花费{0}{1}吗?"), amount, name), ok, cancel);
    }

    /// <summary>
    /// Opens the "not enough" window for what (already localized): "what不足", with the amount
    /// missing when it is above 0; its OK runs ok. A window still open is replaced.
    /// </summary>
    public static void ShowAlert(string what, int missing, Action ok)
    {
        if (AlertBuyBase.instance != null)
        {
            UnityEngine.Object.DestroyImmediate(AlertBuyBase.instance.gameObject);
        }
        GameObject go = Common.GenerateResource("UI/Common/AlertBuy");
        Common.AddToUI(go);
        string text = string.Format(Common.Localized("{0}不足"), what);
        if (missing > 0)
        {
            text += string.Format(Common.Localized(",还差{0}"), missing);
        }
        NGUITools.AddMissingComponent<AlertBuyBase>(go).Show(text, ok);
    }
}
