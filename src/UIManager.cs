using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the game's screens one at a time under the UI root. PushUI replaces the shown screen and
/// keeps how it was opened (its bundle), so PopUI can open it again.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// What opened a screen: its prefab path and parameters.
    /// </summary>
    public class UIBundle
    {
        public string path;
        public Parameters param;

        public UIBundle(string path, Parameters param)
        {
            this.path = path;
            this.param = param;
        }
    }

    // State that the Lua side keeps on the manager (UIManagerWrap); the C# side does not read it.
    public static bool b;
    public static bool esc;
    public static float time;

    private static UIManager instance;

    public Stack<UIBundle> uibundles = new Stack<UIBundle>();
    public GameObject currentUI;
    public Parameters currentParam;
    public string currentUIPath;
    public UIController currentUIInterface;

    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UIManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UIManager>();
                instance.Initialize();
            }
            return instance;
        }
    }

    public void Initialize()
    {
        uibundles.Clear();
        currentUI = null;
        currentParam = null;
        currentUIPath = null;
        currentUIInterface = null;
    }

    public UIRoot GetUIRoot()
    {
        return FindObjectOfType<UIRoot>();
    }

    public UICamera GetUICamera()
    {
        UIRoot root = GetUIRoot();
        return root != null ? root.GetComponentInChildren<UICamera>() : FindObjectOfType<UICamera>();
    }

    /// <summary>
    /// A live copy of the UI prefab at path, under the UI root unless addToUI is false.
    /// </summary>
    public GameObject CreateUI(string path, bool addToUI = true)
    {
        GameObject ui = Common.GenerateResource(path, ObjectState.State.Normal);
        if (ui != null && addToUI)
            Common.AddToUI(ui);
        return ui;
    }

    public GameObject PushUI(string path)
    {
        return PushUI(path, null);
    }

    public GameObject PushUI(string path, Parameters param)
    {
        return Show(path, CreateUI(path), param, true);
    }

    /// <summary>
    /// Shows a screen made elsewhere; it is opened again by its name.
    /// </summary>
    public GameObject PushUI(GameObject ui)
    {
        Common.AddToUI(ui);
        return Show(ui.name, ui, null, true);
    }

    /// <summary>
    /// Closes the shown screen and opens the one before it again.
    /// </summary>
    public void PopUI()
    {
        if (uibundles.Count == 0)
            return;
        uibundles.Pop();
        Close();
        if (uibundles.Count > 0)
        {
            UIBundle previous = uibundles.Peek();
            Show(previous.path, CreateUI(previous.path), previous.param, false);
        }
    }

    /// <summary>
    /// Closes the shown screen and forgets the ones before it.
    /// </summary>
    public void Clear()
    {
        Close();
        uibundles.Clear();
    }

    private GameObject Show(string path, GameObject ui, Parameters param, bool push)
    {
        Close();
        if (push)
            uibundles.Push(new UIBundle(path, param));
        currentUI = ui;
        currentUIPath = path;
        currentParam = param;
        UIController[] controllers = ui != null ? ui.GetComponents<UIController>() : new UIController[0];
        currentUIInterface = controllers.Length > 0 ? controllers[0] : null;
        if (currentUIInterface != null)
            currentUIInterface.OnInit(param);
        return ui;
    }

    private void Close()
    {
        if (currentUIInterface != null)
            currentUIInterface.OnExit();
        if (currentUI != null)
            Destroy(currentUI);
        currentUI = null;
        currentUIInterface = null;
        currentParam = null;
        currentUIPath = null;
    }
}
