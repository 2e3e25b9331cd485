/*
 * Keeps an NGUI sprite over a 3D target. Each Update projects the target through the main camera
 * to screen space and then through the UI camera found in Awake into UI space, and it hides the
 * sprite while no target is set.
 */
using UnityEngine;

public class UIAccuracy : MonoBehaviour
{
    public static UIAccuracy instance;
    Transform target;
    UICamera uiCam;
    Camera uiCamera;

    void Awake()
    {
        uiCam = GameObject.FindObjectOfType<UICamera>();
        uiCamera = uiCam.GetComponent<Camera>();
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {

    }

    public static void Create()
    {

    }

    public void SetTarget(GameObject go)
    {
        if (go == null)
            target = null;
        else
            target = go.transform;
    }

    public void SetAccuracy(float f)
    {
        var widget = GetComponent<UIWidget>();
        // The widget is square, 9 units per unit of f, truncated: 2.5 gives 22 by 22.
        widget.SetDimensions((int)(f * 9), (int)(f * 9));
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            GetComponent<UISprite>().enabled = true;
            Vector3 worldPos = Camera.main.WorldToScreenPoint(target.position);
            //只取x,y，去掉Z深度
            worldPos = new Vector3(worldPos.x, worldPos.y, 0);
            //获取NGUIUI摄像机下的局部位置
            Vector3 cursorUIPoiont = uiCamera.ScreenToWorldPoint(worldPos);
            //利用target坐标数值设置Cursor当前位置，实现跟随
            transform.position = cursorUIPoiont;
        }
        else
        {
            GetComponent<UISprite>().enabled = false;
        }
    }
}
