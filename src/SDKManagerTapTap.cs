/*
 * Implements the TapTap backend, which uses the device ID as the user name before starting game
 * initialization.
 */
using UnityEngine;
public class SDKManagerTapTap : SDKManagerInterface
{
    public override void Awake()
    {
        type = SDKType.TapTap;
    }

    public override void Start()
    {
        SDKManager.userName = Common.GetDeviceID();
        SDKManager.sdk.StartCoroutine(Initialize.Init());
    }

}
