/*
 * Shows a newly obtained tank as a live 3D model rendered into the panel's texture. ShowTankGet
 * loads a shared camera scene once, puts a new model under its first child, and points the camera
 * at a RenderTexture sized like tankIcon. Dragging while the icon is pressed spins the model.
 * Closing clears the render target, destroys the panel, model and scene, and sets the static done
 * flag that UITip polls to advance its queue.
 */
using Table;
using UnityEngine;
using DataWrapper;

public class UITankObtain : MonoBehaviour
{
    public UITexture tankIcon;
    public UISprite type;
    public UILabel tankName;
    public GameObject[] stars;
    public GameObject[] starsShow;
    public GameObject[] close;
    public static UITankObtain instance;
    RenderTexture rt;
    public bool press;
    /// <summary>
    /// Static so it outlives a panel; ShowTankGet reuses the scene while it exists.
    /// </summary>
    public static Camera tankCamera;
    public static GameObject tankObject;
    public static GameObject scene;
    /// <summary>
    /// Set false by Start and by UITip when it queues a tank, and set true only in OnClose.
    /// </summary>
    public static bool done;
    private void Awake()
    {
        instance = this;

    }
    static UITankObtain()
    {
    }
    private void Start()
    {
        done = false;
 
        foreach (GameObject obj in close)
        {
            UIEventListener.Get(obj.gameObject).onClick = OnClose;
        }

        UIEventListener.Get(tankIcon.gameObject).onPress = OnPressTank;
    }

    void OnPressTank(GameObject go, bool state)
    {
        press = state;
    }

    void OnClose(GameObject go)
    {
        // The camera stops drawing into rt before rt is destroyed.
        tankCamera.targetTexture = null;
        if (rt != null)
        {
            NGUITools.DestroyImmediate(rt);
        }
        rt = null;
        tankCamera.enabled = false;
        done = true;
        DestroyImmediate(gameObject);
        DestroyImmediate(tankObject);
        DestroyImmediate(scene.gameObject);
    }

    private void OnDestroy()
    {
        instance = null;

        if (rt != null)
        {
            NGUITools.DestroyImmediate(rt);
        }
    }

    public void ShowTankGet(PlayerTank tank)
    {
        if (scene == null)
        {
            scene = Common.GenerateResource("Scene/TankCamera");
            tankCamera = scene.gameObject.GetComponentInChildren<Camera>();
            tankCamera.enabled = true;
        }

        if (tankCamera)
        {
            Transform tankRoot = scene.transform.GetChild(0);
            // Any earlier model is removed, so the root holds one tank.
            if (tankRoot.childCount != 0)
            {
                NGUITools.DestroyChildren(tankRoot.transform, false);
                tankObject = null;
            }
            tankObject = TankFactory.CreateTankObject((uint)tank.tankId, false,true);
            tankObject.transform.parent = tankRoot;
            tankObject.transform.localPosition = Vector3.zero;
            tankObject.transform.localEulerAngles = new Vector3(0, -45, 0);
        }


        int width = tankIcon.width;
        int height = tankIcon.height;
   
            // A target of another size is destroyed and replaced, while one of the right size is
            // kept.
            rt = tankCamera.targetTexture;
            if (rt != null)
            {
                if (rt.width != width || rt.height != height)
                {
                    NGUITools.DestroyImmediate(rt);
                }
            }

            if (rt == null)
            {
                rt = new RenderTexture(width, height, 1);
                rt.hideFlags = HideFlags.HideAndDontSave;
                rt.generateMips = false;
                rt.format = RenderTextureFormat.ARGB32;
                rt.filterMode = FilterMode.Trilinear;
                rt.anisoLevel = 4;
            }
            tankCamera.targetTexture = rt;
            if (rt != null)
            {
                // Renders once at once so the texture has content before it is shown.
                tankCamera.Render();
            }

        if (tankIcon)
        {
            tankIcon.mainTexture = rt;
        }



        SetStars(tank);
        tankName.text = tank.name;
    }

    /// <summary>
    /// Hides every entry of both arrays, walking them with one index, so starsShow needs at least
    /// as many entries as stars.
    /// </summary>
    public void SetStars(PlayerTank playerTank)
    {
        for (var i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(false);
            starsShow[i].SetActive(false);
        }
    }

    private void Update()
    {
        // 50 times 0.02 is 1, so each unit of horizontal mouse axis turns the model one degree.
        var x = Input.GetAxis("Mouse X") * 50 * 0.02f;
        if (tankObject && press)
        {
            tankObject.transform.localEulerAngles -= new Vector3(0,x, 0);
        }
    }

    public static bool isDone()
    {
        return done;
    }
}
