/*
 * Loads the PVP room screens asynchronously and points the player bar's return button at Return.
 * When loading finishes, it hides the loading view, refreshes the bar and hands the stored room
 * mode to RoomModel.
 */
using UnityEngine;

public class Loader_pvproom : ALoader {
    public static RoomType mode;
    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Pvp/PVP_MainPanel", true);
        AddResToAsyncLoad("UI/LobbyRoom/mapSelectionPanel", true);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));

        UIPlayerBasicProp.instance.returnCallback = Return;

        // The mode parameter is parsed as an int and cast to RoomType. When p is null, the static
        // field keeps the mode from the previous load.
        if (p != null) mode = (RoomType)int.Parse(p.GetValue("mode"));
        Debug.Log("pvp room loader");

    }

    /// <summary>
    /// Calls RoomHandle.SendReady only when the local player is ready, then goes back to the main
    /// screen.
    /// </summary>
    static void Return() {
        if(RoomModel.Instance.IsSelfReady())
            RoomHandle.SendReady();
        Common.BackMain();
    }

    public void Done() {
        Common.HideLoading();
        UIPlayerBasicProp.Refresh();
        RoomModel.Instance.OnUICreated(mode, false);
    }

    public override void OnFinish(Parameters p) {
        Done();
        base.OnFinish(p);
    }

}
