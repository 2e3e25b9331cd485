/*
 * Wraps Unity IAP as a lazily created singleton. Init registers every recharge and recharge-gift
 * item as a consumable product under the ID for the running platform, then starts store
 * initialization. The store answers with OnInitialized, which stores the controller and sets
 * isReady, or with OnInitializeFailed. Buy needs isReady, and each completed purchase records its
 * receipt signature in verifyDic and sends it for verification through SDKManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class MyIAPManager : IStoreListener
{
    private static MyIAPManager _instance;

    public bool isReady = false;
    private IStoreController controller;
    private IExtensionProvider extensions;

    //验证列表
    public static Dictionary<string, string> verifyDic = new Dictionary<string, string>();

    /// <summary>
    /// Created on first access and returned on every later access.
    /// </summary>
    public static MyIAPManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyIAPManager();
            }
            return _instance;
        }
    }

    //初始
    public void Init()
    {

        var builder =ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (var item in Table.Recharge.datas)
        {

            // On any platform other than Android and iOS, no products are added.
            if (Application.platform == RuntimePlatform.Android )
            {
                builder.AddProduct(item.Value.IAPIDAndroid, ProductType.Consumable);
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                builder.AddProduct(item.Value.IAPIDIOS, ProductType.Consumable);
            }

        }

        foreach (var item in Table.RechargeGift.datas)
        {

            if (Application.platform == RuntimePlatform.Android)
            {
                builder.AddProduct(item.Value.IAPIDAndroid, ProductType.Consumable);
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                builder.AddProduct(item.Value.IAPIDIOS, ProductType.Consumable);
            }
        }

        // Initialization runs asynchronously, and isReady stays false until the store calls
        // OnInitialized.
        UnityPurchasing.Initialize(this, builder);

    }


    //初始化成功
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        //记录商店管理
        this.controller = controller;

        //初始化扩展模块
        this.extensions = extensions;

        isReady = true;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Common.HideLoading();

        UIMessageBox.Show(string.Format(Common.Localized("商店初始化错误,错误信息{0}"), error), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);

    }

    //购买成功
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The receipt is parsed twice, because its Payload value is itself JSON holding the json
        // and signature fields.
        JsonData jsonData = JsonMapper.ToObject(JsonMapper.ToObject(e.purchasedProduct.receipt)["Payload"].ToString());

        string jsonStr = jsonData["json"].ToString();

        string sign = jsonData["signature"].ToString();

        // Dictionary.Add throws when the same signature is already recorded.
        verifyDic.Add(sign, e.purchasedProduct.receipt);

        SDKManager.VerifyPay(sign, jsonStr);
        // Returning Complete tells Unity IAP the purchase is finished, without waiting for the
        // verification result.
        return PurchaseProcessingResult.Complete;

    }


    //购买失败
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Common.HideLoading();

        UIMessageBox.Show(string.Format(Common.Localized("购买商品{0}失败，失败原因{1}"), i.metadata.localizedTitle, p), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);

        SDKManager.isBStartPay = false;
    }

    //通过初始化为控制器购买商品
    public void Buy(string productId)
    {
        // When the store is not ready, the loading view is hidden and a message box is shown
        // instead of a purchase.
        if (isReady)
        {
            Debug.LogFormat("call untiy iap product {0} ", productId);

            controller.InitiatePurchase(productId);
        }
        else
        {
            Common.HideLoading();

            UIMessageBox.Show(string.Format(Common.Localized("商店初始化没有准备好")), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }
}
