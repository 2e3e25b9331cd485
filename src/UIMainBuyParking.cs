/*
 * Acts as a button that opens the buy-parking scenario and shows the player's remaining parking
 * count; other code can refresh that count through instance.UpdateParking.
 */
using UnityEngine;


public class UIMainBuyParking : MonoBehaviour
{
    public UILabel freeCount;


    public static UIMainBuyParking instance;
    void Awake()
    {
        instance = this;
        UIEventListener.VoidDelegate cdy = delegate(GameObject go)
        {
            SystemLoader.LoadScenerio(EScenario.buyParking);
        };
        UIEventListener.Get(this.gameObject).onClick = cdy;
        
        
        UpdateParking();
    }

    public void UpdateParking()
    {
        // Reads the count from the player data each time it is called, so it shows the latest
        // value.
        freeCount.text = DataWrapper.Player.instance.remainParking.ToString();
    }
}
