using UnityEngine;

/// <summary>
/// Loader for a container's reward (scenario boxGetReward): the container screen with its reward
/// popup (UIOpenBox.rewardRsp, a UIOpenBoxReward) open on the last opened container.
/// </summary>
public class Loader_boxGetReward : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/OpenBox/UIOpenBox", false);
        SystemLoader.Instance.StartCoroutine(StartAsyncLoad(p));
    }

    public override void OnFinish(Parameters p) {
        UIPlayerBasicProp.Refresh();
        UIOpenBox box = GetScreen<UIOpenBox>();
        if (box != null)
            box.rewardRsp.SetActive(true);
        base.OnFinish(p);
    }

}
