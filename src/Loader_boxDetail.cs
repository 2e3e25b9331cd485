using UnityEngine;

/// <summary>
/// Loader for a container's detail (scenario boxDetail): the container screen with its detail
/// popup (UIOpenBox.rewardInfo, a UIOpenBoxInfo) open on the container UIOpenBoxInfo.boxID.
/// </summary>
public class Loader_boxDetail : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/OpenBox/UIOpenBox", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        UIOpenBox box = GetScreen<UIOpenBox>();
        if (box != null)
            box.rewardInfo.SetActive(true);
        base.OnFinish(p);
    }

}
