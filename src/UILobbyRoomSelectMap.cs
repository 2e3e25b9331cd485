using System.Collections.Generic;
using UnityEngine;
using Table;

/// <summary>
/// The map picker of the PVP room ("UI/LobbyRoom/mapSelectionPanel"): one entry per battlefield.
/// Picking an entry hands that battlefield to onClose; the close button hands null, meaning no
/// choice.
/// </summary>
public class UILobbyRoomSelectMap : MonoBehaviour
{
    public static UILobbyRoomSelectMap instance;

    public System.Action<Battlefield> onClose;

    public UIGrid grid;
    public UIScrollView scrollView;
    /// <summary>
    /// Entry template: its child "name" (UILabel) takes the battlefield's name, "icon" (UITexture)
    /// its minimap, and "select" marks the room's current map.
    /// </summary>
    public GameObject item;
    public GameObject close;

    List<Battlefield> maps = new List<Battlefield>();

    void Awake()
    {
        instance = this;
        UIEventListener.Get(close).onClick = OnClickClose;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Lists every battlefield in id order and marks the room's current one.
    /// </summary>
    public void Refresh()
    {
        maps.Clear();
        maps.AddRange(Battlefield.datas.Values);
        maps.Sort((a, b) => a.ID.CompareTo(b.ID));

        uint current = 0;
        if (RoomModel.Instance.roomInfo != null)
        {
            current = (uint)RoomModel.Instance.roomInfo.battleid;
        }

        Common.SmartGrid(grid, maps.Count, item);
        for (int i = 0; i < maps.Count; i++)
        {
            Battlefield map = maps[i];
            GameObject go = grid.GetChild(i).gameObject;
            go.name = map.ID.ToString();
            go.transform.FindChild("name").GetComponent<UILabel>().text = map.Name;
            // A map the Map table lacks shows the random icon, as the room does.
            string icon = Map.Contains(map.MapID) ? Map.Get(map.MapID).SmallMap.ToString() : "random";
            go.transform.FindChild("icon").GetComponent<UITexture>().mainTexture = Common.LoadResource("MiniMap/" + icon, this) as Texture;
            go.transform.FindChild("select").gameObject.SetActive(map.ID == current);
            UIEventListener.Get(go).onClick = OnClickMap;
        }
        grid.Reposition();
        scrollView.ResetPosition();
    }

    void OnClickMap(GameObject go)
    {
        uint id = uint.Parse(go.name);
        Close(Battlefield.datas.ContainsKey(id) ? Battlefield.Get(id) : null);
    }

    void OnClickClose(GameObject go)
    {
        Close(null);
    }

    void Close(Battlefield map)
    {
        if (onClose != null)
        {
            onClose(map);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
