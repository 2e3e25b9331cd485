using UnityEngine;

/// <summary>
/// Bridge to the device's 3D Touch feedback (a system click when a hard press fires). The device is
/// not served here: the call is logged and nothing is heard or felt.
/// </summary>
public class InterfaceFor3DTouch
{
    public static void Send3DTouchSystemSound()
    {
        Debug.Log("3D Touch system sound");
    }
}
