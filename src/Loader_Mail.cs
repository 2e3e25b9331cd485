using UnityEngine;

/// <summary>
/// Loader for the mail box, UIMail (scenario mail), which MailManager opens once the mail list has
/// come. It loads the player header and the mail window.
/// </summary>
public class Loader_Mail : ALoader {

    public override void LoadResources(Parameters p) {
        AddResToAsyncLoad("UI/UIPlayerBasicProp", true);
        AddResToAsyncLoad("UI/Mail/UIMail", false);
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
