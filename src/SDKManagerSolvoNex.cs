/*
 * Implements the SolvoNex backend, which routes purchases and store setup through MyIAPManager.
 * Store setup waits until EnterGame, and Start begins the same Initialize coroutine as the base
 * class.
 */
using UnityEngine;
public class SDKManagerSolvoNex : SDKManagerInterface
{
    public override void Awake()
    {
        type = SDKType.SolvoNex;
    }

    public override void Pay(string id)
    {
        MyIAPManager.instance.Buy(id);
    }

    public override void EnterGame()
    {
        MyIAPManager.instance.Init();
    }

    public override void Start()
    {
        SDKManager.sdk.StartCoroutine(Initialize.Init());
    }
}
