using UnityEngine;

/// <summary>
/// The garage's 3D view behind the lobby screens: a camera looking at the model of the selected
/// tank (target), which stands on its own root. LoadTank makes the view when the scene has none.
/// The camera object is switched on by the screens that show the tank (ALoader.InitCamera switches
/// it off for the others); while the script is enabled the camera moves between its far and close
/// places (Far, Closer).
/// </summary>
public class UIWareHouseTankCamera : MonoBehaviour
{
    public static UIWareHouseTankCamera instance;
    public static Camera mainCamera;

    /// <summary>
    /// The tank model shown; null until LoadTank has made it.
    /// </summary>
    public GameObject target;
    public Transform tankRoot;

    // Camera places relative to the tank root, the height it looks at, and how fast it moves.
    public Vector3 farPosition = new Vector3(0f, 2.5f, -7f);
    public Vector3 closePosition = new Vector3(0f, 1.6f, -4.5f);
    public float lookHeight = 1f;
    public float moveSpeed = 5f;

    private bool close;
    private int tankID;
    private bool ownRoot;

    void Awake()
    {
        instance = this;
        mainCamera = GetComponent<Camera>();
        if (mainCamera == null)
            mainCamera = gameObject.AddComponent<Camera>();
        if (tankRoot == null)
        {
            tankRoot = new GameObject("WareHouseTank").transform;
            ownRoot = true;
        }
        transform.position = GetWantedPosition();
        transform.LookAt(GetLookPosition());
    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, GetWantedPosition(), Mathf.Clamp01(Time.deltaTime * moveSpeed));
        transform.LookAt(GetLookPosition());
    }

    void OnDestroy()
    {
        if (ownRoot && tankRoot != null)
            Destroy(tankRoot.gameObject);
        if (instance == this)
        {
            instance = null;
            mainCamera = null;
        }
    }

    Vector3 GetWantedPosition()
    {
        return tankRoot.position + (close ? closePosition : farPosition);
    }

    Vector3 GetLookPosition()
    {
        return tankRoot.position + Vector3.up * lookHeight;
    }

    /// <summary>
    /// Shows the model of tank id on the garage root (hidden when show is false). The model is
    /// made again only when the tank changes.
    /// </summary>
    public static void LoadTank(int id, bool show)
    {
        if (instance == null)
            Create();
        instance.Load(id, show);
    }

    /// <summary>
    /// Moves the camera up to the tank (e.g. to look at its paint).
    /// </summary>
    public static void Closer()
    {
        if (instance != null)
            instance.close = true;
    }

    /// <summary>
    /// Moves the camera back to where it shows the whole tank.
    /// </summary>
    public static void Far()
    {
        if (instance != null)
            instance.close = false;
    }

    static void Create()
    {
        GameObject go = new GameObject("WareHouseTankCamera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<UIWareHouseTankCamera>();
    }

    void Load(int id, bool show)
    {
        if (target == null || tankID != id)
        {
            if (target != null)
                Destroy(target);
            target = null;
            GameObject tank = TankFactory.CreateTankObject((uint)id, false, true);
            if (tank == null)
                return;
            tank.transform.parent = tankRoot;
            tank.transform.localPosition = Vector3.zero;
            tank.transform.localRotation = Quaternion.identity;
            target = tank;
            tankID = id;
        }
        target.SetActive(show);
    }
}
