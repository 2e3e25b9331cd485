using UnityEngine;

/// <summary>
/// Loader for the parking space purchase, UIBuyParking (scenario buyParking). It loads the player
/// header and the purchase window.
/// </summary>
public class Loader_buyParking : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/BuyParking/UIBuyParking", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

    /// <summary>
    /// After loading, it only refreshes the shared header.
    /// </summary>
    public static void Done() {
        UIPlayerBasicProp.Refresh();
    }

}
