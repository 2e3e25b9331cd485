using UnityEngine;

/// <summary>
/// One row of the server list (prefab UI/IPServer/UIIPServerData): the server it stands for, its
/// name, a status light that UIIPServer colours, and the "recommended" mark.
/// </summary>
public class UIIPListItem : MonoBehaviour
{
    public UIIPServer.IPServerData data;

    public UILabel serverName;

    public UISprite status;

    /// <summary>
    /// Shown for a server the login server recommends (its fg flag).
    /// </summary>
    public GameObject tuijian;

    /// <summary>
    /// Shows the recommended mark when flag is not 0.
    /// </summary>
    public void setTuiJian(uint flag)
    {
        tuijian.SetActive(flag != 0);
    }
}
