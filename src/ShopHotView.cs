/*
 * Auto-scrolling banner of gift offers with a row of indicator dots. Refresh picks the offers to
 * show and fills both grids, and a repeating timer advances currentIndex every five seconds.
 * MoveToIndex records the start and target scroll states, and Update eases between them each
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;

/// <summary>
/// Indicator dot; its color is set by MoveToIndex, so Refresh has nothing to draw.
/// </summary>
public class ShopHotCircleItem : UIScrollItemInterface<Table.RechargeGift>
{
    public UISprite circle;
    public override void Refresh(Table.RechargeGift data)
    {

    }
}

public class ShopHotView : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIGrid shopGrid;
    public UIGrid circleGrid;
    public GameObject bg;

    public ShopHotCircleItem circleItem;
    public ShopHotItemView shopItem;
    public List<Table.RechargeGift> data = new List<Table.RechargeGift>();

    public int currentIndex;
    public Vector2 originOffset;
    public Vector3 originPosition;

    public Vector2 curretOffset;
    public Vector3 curretPosition;

    public Vector2 targetOffset;
    public Vector3 targetPosition;

    public void MoveToIndex(int index)
    {
        // count comes from Refresh; with no offers there is no dot to highlight, so nothing moves.
        if (count == 0)
        {
            return;
        }

        Debug.Log(index);
        Debug.Log(Time.time);
        startTime = Time.time;
        // Targets are index cells from the origin captured in Start: with cellWidth 300 and index
        // 2, the clip offset moves +600 and the transform moves -600.
        Vector2 targetvec2 = new Vector2(index * shopGrid.cellWidth, 0);
        curretOffset = scrollView.panel.clipOffset;
        curretPosition = scrollView.transform.localPosition;
        targetOffset = originOffset + targetvec2;
        targetPosition = originPosition - new Vector3(index * shopGrid.cellWidth, 0);
        if(currentBlue != null)
        {
            currentBlue.circle.color = Color.white;
        }
        currentBlue = circleGrid.transform.GetChild(index).GetComponent<ShopHotCircleItem>();
        currentBlue.circle.color = new Color32(0,192,255,255);
    }
    private DortaLix.Action action;
    public void Refresh()
    {
        data.Clear();
        foreach(KeyValuePair<uint , Table.RechargeGift> pair in Table.RechargeGift.datas )
        {
            int time = 0;
            // An offer is shown only if it has a numeric TimeLimit, ShowInStore 1, and a limit
            // that is 0 or later than the server time.
            if(int.TryParse(pair.Value.TimeLimit,out time) && pair.Value.ShowInStore == 1)
            {
                if(time > SysEnv.logicSrvTime || time == 0)
                {
                    data.Add(pair.Value);
                }
            }
           
        }

        count = data.Count;
        gameObject.SetActive(count != 0);

        UIController.Refresh(shopGrid, data, shopItem, null);
        UIController.Refresh(circleGrid, data, circleItem, null);

        // The timer action is built once and reused; OnDisable stops it and clears the field, so
        // the next enable builds a new one.
        if (action == null)
        {
            action = new ActionRepeat(new Action[]{ new ActionDelay(5, () =>
            {
                 currentIndex++;
                if (currentIndex >= data.Count)
                {
                    currentIndex = 0;
                }
                MoveToIndex(currentIndex);
             }) 
            });

        }
        Timer.Instance.Run(action);
        
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnDisable()
    {
        if (action != null)
        {
            Timer.Instance.Stop(action);
            action = null;
        }
    }

	void Start () 
	{
	    UIEventListener.Get(bg).onClick = (GameObject go)=>
            {
                // Opens the shop scenario; ShopView.OnInit reads page=0 to select its first tab.
                SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=0"));
            };

        // The origin must be captured before MoveToIndex(0), which measures each target from it;
        // Unity runs Start after OnEnable, so count is already set.
        originOffset = scrollView.panel.clipOffset;
        originPosition = scrollView.transform.localPosition;

        MoveToIndex(0);
	}
    public float startTime;
    public ShopHotCircleItem currentBlue;

    int count;
    void Update () 
    {
        // The factor 2 makes each move take half a second; Lerp clamps the factor at 1, so the
        // view then rests on the target.
        scrollView.panel.clipOffset = Vector2.Lerp(curretOffset, targetOffset, (Time.time - startTime) * 2);

        scrollView.transform.localPosition = Vector3.Lerp(curretPosition, targetPosition, (Time.time - startTime) * 2);
    }
}
