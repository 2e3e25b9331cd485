/*
 * Shows a tank research tree for one of four nation tabs and handles buying tanks from it.
 * updateData clears and rebuilds the column grids from the TankTree table: it fills normal tanks
 * into hidden placeholder slots and adds golden tanks as new children. DrawLine then links each
 * item to its prerequisite and sets targetPosition, which Update eases the scroll view toward. A
 * purchase runs canBuyTankTree, a button handler, a UIAlert confirmation and then an unlock
 * request, and the reply calls buyedHandler to rebuild the tree and reselect the tank.
 */
using System.Collections.Generic;
using UnityEngine;
using DortaLix;
using DataWrapper;
using Message;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System;
public class TankResearch : UIController
{
    /// <summary>
    /// The numeric value is cast to uint and sent as the request type; Unlock is 1 and Buy is 2,
    /// and both enterGoldBuy and enterCoinBuy send Buy.
    /// </summary>
    public enum BUY_TYPE : int
    {
        /// <summary>
        /// 解锁
        /// </summary>
        Unlock = 1,

        /// <summary>
        /// 购买
        /// </summary>
        Buy,
    }

    /// <summary>
    /// Nation ids compared with TankTree.NationID in updateData; each matches the leading tank-id
    /// digit that OnInit and updateNewEffect map to the same tab, e.g. D = 1 belongs to tab 0.
    /// </summary>
    public const int TANK_TYPE_S = 4;
    public const int TANK_TYPE_D = 1;
    public const int TANK_TYPE_M = 5;
    public const int TANK_TYPE_Y = 3; 

    #region 变量定义
    public GameObject dragObj;
    public UIScrollView scrollView;
    public UIGrid grid;
    public UIGrid gridGolden;
    /// <summary>
    /// nations, news and selects are read in parallel by index as tab button, new-tank marker and
    /// highlight; Start, OnClickTankTree and updateNewEffect index them 0 to 3, so each list needs
    /// four entries.
    /// </summary>
    public List<GameObject> nations = new List<GameObject>();
    public List<GameObject> news = new List<GameObject>();
    public List<GameObject> selects = new List<GameObject>(); 
    /// <summary>
    /// Highlight object of the active tab; it is hidden before the next tab's highlight is shown.
    /// </summary>
    GameObject current;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points to the live screen or is null.
    /// </summary>
    public static TankResearch instance;
    /// <summary>
    /// Last arguments given to updateData, kept so buyedHandler can rebuild the same tree after a
    /// purchase.
    /// </summary>
    public int curTankType = 1;
    public int curTankIndex = 1;
    /// <summary>
    /// Items created by the latest updateData, normal and golden alike; SelectItem, buyedHandler
    /// and FindTankResearchItem search this list by tree ID, so it is emptied at the start of every
    /// rebuild.
    /// </summary>
    public List<TankResearchItem> items = new List<TankResearchItem>();

    public GameObject m_zuanButton;
    public GameObject m_goldButton;
    public GameObject m_condition1;
    public GameObject m_condition2;
    public UISprite m_zuanBtn;
    public UISprite m_goldBtn;
    public UILabel m_zuanLabel;
    public UILabel m_goldLabel;
    public UILabel m_conditionLabel1;
    public UILabel m_conditionLabel2;
    public UISprite m_conditionOK1;
    public UISprite m_conditionOK2;

    public GameObject buyShowData;
    public UILabel xiaohaoBuy;
    public UILabel jiesuoBuy;
    public GameObject quxiaoBuy;
    public GameObject querenBuy;
    public UILabel m_tankDescBody;
    /// <summary>
    /// Snapshot of the player's globalexp, taken on every tab click before the tree is rebuilt.
    /// </summary>
    public uint curGuoBieExp;

    public Table.TankTree curSelectTankTree;
    private bool isMoRenSelect = false;
    /// <summary>
    /// Static one-shot callback: okHandler runs it and then sets it to null, so a second confirm
    /// does nothing until it is assigned again.
    /// </summary>
    public static OnBuyUnLockCallBack onBuyLockCallBack;
    public TankResearchDetailView detailInfo;

    public delegate void OnBuyUnLockCallBack();
    #endregion


    #region VOID
    /// <summary>
    /// Selects the first item whose tree ID matches; if no item matches, nothing happens.
    /// </summary>
    public void SelectItem(int id)
    {
        foreach (var item in items)
        {
            if (item.m_curTankTreeData.ID == id)
            {
                item.OnSelectTank(item.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Hides or shows the confirm panel; when shown, it writes the cost and tank name into the
    /// localized templates. Assigning onClick replaces the earlier handler, so opening the panel
    /// again does not stack callbacks.
    /// </summary>
    public void showBuyUnLockAlert(bool show, uint jiage = 0, string tankName = "")
    {
        buyShowData.SetActive(show);
        if (show)
        {
            xiaohaoBuy.text = string.Format(Common.Localized("消耗[B7B400FF]{0}[-]"), jiage);
            jiesuoBuy.text = string.Format(Common.Localized("解锁[B7B400FF]{0}[-]坦克？"), tankName);
            UIEventListener.Get(quxiaoBuy).onClick = noHandler;
            UIEventListener.Get(querenBuy).onClick = okHandler;
        }
    }

    void okHandler(GameObject obj)
    {
        buyShowData.SetActive(false);
        if (onBuyLockCallBack != null)
        {
            onBuyLockCallBack();
            onBuyLockCallBack = null;
        }
    }

    void noHandler(GameObject obj)
    {
        buyShowData.SetActive(false);
    }

    /// <summary>
    /// The rebuild replaces every item, so the old selection is lost; the loop finds the new item
    /// for curSelectTankTree, refreshes it and selects it again.
    /// </summary>
    public void buyedHandler()
    {
        updateData(curTankType, curTankIndex);

        foreach (var item in items)
        {
            if (curSelectTankTree != null && item.m_curTankTreeData.ID == curSelectTankTree.ID)
            {
                item.updateData();
                item.OnSelectTank(item.gameObject);
                break;
            }
        }
    }


    /// <summary>
    /// A nonzero GoldCost shows m_zuanButton, which pays through UIAlert.UseGold; otherwise
    /// m_goldButton is shown and pays CoinCost through UIAlert.UseCoin. Neither button is hidden
    /// here.
    /// </summary>
    public void canBuyTankTree(Table.TankTree tankTree, PlayerTank playerTankData)
    {
        curSelectTankTree = tankTree;
        uint tankId = curSelectTankTree.TankID;

        if (curSelectTankTree.GoldCost != 0)
        {
            m_zuanButton.SetActive(true);
            UIEventListener.Get(m_zuanBtn.gameObject).onClick = buyDimsHandler;
            m_isDimaBuy = true;
        }
        else
        {
            m_goldButton.SetActive(true);
            UIEventListener.Get(m_goldBtn.gameObject).onClick = buyTankHandler;
        }
    }

    /// <summary>
    /// Set to true only by the GoldCost branch of canBuyTankTree; buyDimsHandler ignores clicks
    /// while it is false.
    /// </summary>
    public bool m_isDimaBuy;

    /// <summary>
    /// The request is not sent here; UIAlert.UseGold takes enterGoldBuy as the callback that runs
    /// once the player accepts.
    /// </summary>
    void buyDimsHandler(GameObject obj)
    {
        if (!m_isDimaBuy)
        {
            return;
        }

        if (curSelectTankTree != null)
        {
            UIAlert.UseGold(curSelectTankTree.GoldCost, enterGoldBuy);
        }
    }

    void buyTankHandler(GameObject obj)
    {
        if (curSelectTankTree != null)
        {
            UIAlert.UseCoin(curSelectTankTree.CoinCost, enterCoinBuy);
        }
    }


    /// <summary>
    /// Sends a Buy-type unlock request for the selected tank. The screen updates only when the
    /// reply arrives through OnRecvTankDevListRsp or OnBuyTank.
    /// </summary>
    void enterGoldBuy()
    {
        if (curSelectTankTree != null)
        {
            uint tankId = curSelectTankTree.TankID;
            UnLockTankHandler.SendUnLockTankReq((uint)BUY_TYPE.Buy, tankId);
            AudioController.Play("ui_unlock");
        }
    }

    /// <summary>
    /// The coin path also needs a free parking slot. With remainParking at 0, an alert appears
    /// instead, and its action opens the buy-parking scenario and destroys the alert object.
    /// </summary>
    void enterCoinBuy()
    {
        if (Player.instance.remainParking > 0)
        {
            if (curSelectTankTree != null)
            {
                uint tankId = curSelectTankTree.TankID;
                UnLockTankHandler.SendUnLockTankReq((uint)BUY_TYPE.Buy, tankId);
                AudioController.Play("ui_unlock");
            }
        }
        else
        {
            UIAlert.ShowAlert(Common.Localized("车位"), 0, delegate ()
            {
                SystemLoader.LoadScenerio(EScenario.buyParking);
                DestroyImmediate(AlertBuyBase.instance.gameObject);
            });
        }
    }
    #endregion

    /// <summary>
    /// All highlights start hidden so that only the tab chosen later in OnClickTankTree shows one.
    /// </summary>
    void Awake()
    {
        instance = this;
        foreach (var item in selects)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Line renderers are separate objects under the scroll view, so they are destroyed here; the
    /// gameObject check skips any already destroyed.
    /// </summary>
    public void OnDestroy()
    {
        instance = null;
        foreach (var i in renders)
        {
            if (i.gameObject)
            {
                Destroy(i.gameObject);
            }
        }
    }
    /// <summary>
    /// Binds the first four tabs. Dragging dragObj or starting a scroll-view drag clears needMove,
    /// so the user's drag takes over from the easing in Update.
    /// </summary>
    void Start()
    {

        UIEventListener.Get(nations[0].gameObject).onClick = OnClickTankTree;
        UIEventListener.Get(nations[1].gameObject).onClick = OnClickTankTree;
        UIEventListener.Get(nations[2].gameObject).onClick = OnClickTankTree;
        UIEventListener.Get(nations[3].gameObject).onClick = OnClickTankTree;

        UIEventListener.Get(dragObj.gameObject).onDrag = (GameObject a, Vector2 b) =>
        {
            needMove = false;
        };

        scrollView.onDragStarted += () =>
        {
            needMove = false;
        };


        // Closing the detail panel disables the warehouse tank camera, shows the bottom bar again
        // and re-enables blur on the main camera.
        UIEventListener.Get(close.gameObject).onClick = delegate (GameObject go)
        {
            tankDetail.gameObject.SetActive(false);
            if (UIWareHouseTankCamera.instance != null)
            {
                UIWareHouseTankCamera.instance.enabled = false;
            }
            buttom.gameObject.SetActive(true);
            if (Camera.main)
            {
                NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
            }
        };
        tankDetail.gameObject.SetActive(false);
    }

    /// <summary>
    /// The tab's index in nations picks both the highlight and the handler: 0 is D, 1 is Y, 2 is S
    /// and 3 is M, matching the order in updateNewEffect.
    /// </summary>
    void OnClickTankTree(GameObject go)
    {
        int i = nations.IndexOf(go);

        if(current != null)
current.gameObject.SetActive(false);

        current = selects[i];
        current.gameObject.SetActive(true);

        switch (i)
        {
            case 0:
                DOnClick();
                break;
            case 1:
                YOnClick();
                break;
            case 2:
                SOnClick();
                break;
            case 3:
                MOnClick();
                break;
        }
    }

    /// <summary>
    /// Each tab handler first records globalexp, then rebuilds for its nation type with the default
    /// index 1.
    /// </summary>
    public void SOnClick()
    {
        curGuoBieExp = DataWrapper.Player.instance.globalexp;
        updateData(TANK_TYPE_S);
    }

    public void DOnClick()
    {
        curGuoBieExp = DataWrapper.Player.instance.globalexp;
        updateData(TANK_TYPE_D);
    }

    public void MOnClick()
    {
        curGuoBieExp = DataWrapper.Player.instance.globalexp;
        updateData(TANK_TYPE_M);
    }

    public void YOnClick()
    {
        curGuoBieExp = DataWrapper.Player.instance.globalexp;
        updateData(TANK_TYPE_Y);
    }
    /// <summary>
    /// Tests every ordered pair of distinct polylines and stops at the first pair that shares a
    /// horizontal or vertical overlap. The second polyline of that pair gets a zero Vector3 through
    /// AddPianYi, and the method returns true; with no such pair, or fewer than two polylines, it
    /// returns false.
    /// </summary>
    public bool isPolyLinePartialCoincident(List<SpritePolyline> polylines)
    {
        bool partial = false;
        foreach (var i in polylines)
        {
            foreach (var j in polylines)
            {
                if (i != j)
                {
                    if (i.isHCoincident(j))
                    {
                        partial = true;
                        j.AddPianYi(new Vector3(0, 0, 0));
                        return partial;
                    }
                    else if (i.isVCoincident(j))
                    {
                        partial = true;
                        j.AddPianYi(new Vector3(0, 0, 0));
                        return partial;
                    }
                }
            }
        }
        return partial;
    }
    /// <summary>
    /// Set by DrawLine; cleared by a drag or on arrival in Update.
    /// </summary>
    public bool needMove;
    /// <summary>
    /// Lerp with Time.deltaTime * speed covers a fixed share of the remaining gap each frame, about
    /// 0.17 at speed 10 and 60 fps. That approach never reaches the target exactly, so the move
    /// stops within 1 unit.
    /// </summary>
    void Update()
    {
        if (needMove)
        {
            Vector3 pos = Vector3.Lerp(scrollView.transform.localPosition, targetPosition, Time.deltaTime * speed);
            scrollView.MoveToLocalPosition(pos);
            if (Vector3.Distance(scrollView.transform.localPosition, targetPosition) < 1)
            {
                needMove = false;
            }
        }
    }
    /// <summary>
    /// Returns the child count of the fullest golden column, or 0 when there are no golden columns.
    /// </summary>
    public int GetMaxGoldenHight()
    {
        int res = 0;
        foreach (var i in gridsGolden)
        {
            if (i.transform.childCount > res)
            {
                res = i.transform.childCount;
            }
        }
        return res;
    }
    /// <summary>
    /// DestroyImmediate removes the children at once; Destroy would wait until the end of the
    /// frame, so the old children would still count during the rebuild and Reposition.
    /// </summary>
    private void ClearNormalGrid()
    {
        List<Transform> transList = grid.GetChildList();
        foreach (var trans in transList)
        {
            DestroyImmediate(trans.gameObject);
        }
    }
    private void ClearGoldenGrid()
    {
        List<Transform> transList = gridGolden.GetChildList();
        foreach (var trans in transList)
        {
            DestroyImmediate(trans.gameObject);
        }
    }
    /// <summary>
    /// Makes one column grid per index from min up to max, each holding rows invisible (alpha 0)
    /// item slots; with 10, 0 and 4 that is 10 columns of 4 slots. updateData reveals the slots it
    /// addresses and parents the columns afterwards.
    /// </summary>
    private void CreateNormalGrids(int max, int min, int rows)
    {
        grids.Clear();
        for (int i = min; i < max; i++)
        {
            UIGrid grid_i = Instantiate(itemGrid);
            grid_i.gameObject.SetActive(true);
            for (int j = 0; j < rows; j++)
            {
                GameObject tank_item = Common.GenerateResource("UI/TankResearch/TankResearchItem");
                tank_item.transform.parent = grid_i.transform;
                tank_item.transform.position = Vector3.zero;
                tank_item.transform.localScale = Vector3.one;
                tank_item.GetComponent<UISprite>().alpha = 0;
            }
            grids.Add(grid_i);
        }
    }
    /// <summary>
    /// Golden columns start empty; updateData adds golden items to them as new children.
    /// </summary>
    private void CreateGoldenGrids(int max, int min)
    {
        gridsGolden.Clear();
        for (int i = min; i < max; i++)
        {
            UIGrid grid_i = Instantiate(itemGridGold);
            grid_i.gameObject.SetActive(true);
            gridsGolden.Add(grid_i);
        }
    }
    /// <summary>
    /// Line objects under the scroll view; DrawLine destroys and clears them before drawing, and
    /// OnDestroy destroys them too.
    /// </summary>
    public List<SpriteLineRenderer> renders = new List<SpriteLineRenderer>();
    private List<UIGrid> grids = new List<UIGrid>();
    private List<UIGrid> gridsGolden = new List<UIGrid>();
    public UIGrid itemGrid;
    public UIGrid itemGridGold;
    public GameObject tankDetail;
    public GameObject close;
    public GameObject buttom;
    /// <summary>
    /// 根据type刷新所有的坦克树
    /// </summary> 
    public void updateData(int type, int index = 1)
    {
        // The new-tank markers on all tabs are refreshed before this nation's tree is rebuilt.
        updateNewEffect();

        isMoRenSelect = false;
        curTankType = type;
        curTankIndex = index;

        ClearNormalGrid();
        ClearGoldenGrid();

        items.Clear();

        // The layout swaps the table axes: a tree entry's Y position picks one of the 10 columns
        // and its X position picks the row. Rows is the largest X plus one; for example, a largest
        // X of 3 gives 4 slots, 0 to 3.
        int max = 10;//max column
        int min = 0;
        int rows = Table.TankTree.GetMaxPositionX(type) + 1;//max row
        CreateNormalGrids(max, min, rows);
        CreateGoldenGrids(max, min);

        // Entries of the chosen nation are split by Tank.GType. Type 0 fills its placeholder slot
        // and is refreshed and listed here; type 1 gets a new item from AddTankItem, which
        // refreshes and lists it. Other GType values get no item.
        foreach (var treedata in Table.TankTree.datas)
        {
            Table.TankTree tankTree = treedata.Value;
            Table.Tank info = Table.Tank.Get(tankTree.TankID);
            if (tankTree.NationID == type && info.GType == 0)
            {
                uint tankid = tankTree.TankID;
                Table.Tank tankInfo = Table.Tank.Get(tankid);

                int coordX = tankTree.GetPositionY();
                int coordY = tankTree.GetPositionX();
                GameObject newTankItem = grids[coordX].GetChild(coordY).gameObject;

                TankResearchItem tri = newTankItem.GetComponent<TankResearchItem>();
                Refresh(tri, tankInfo, tankTree);
                items.Add(tri);
                newTankItem.GetComponent<UISprite>().alpha = 1;
                tri.father = grids[coordX];
                tri.classType = tankTree.GetTankLevel();
            }
            else if (tankTree.NationID == type && info.GType == 1)
            {
                uint tankid = tankTree.TankID;
                Table.Tank tankInfo = Table.Tank.Get(tankid);
                //golden
                GameObject newTankItem = AddTankItem(tankInfo, tankTree);

                int coordX = tankTree.GetPositionY();
                int coordY = tankTree.GetPositionX();

                newTankItem.transform.parent = gridsGolden[coordX].transform;
                newTankItem.transform.position = Vector3.zero;
                newTankItem.transform.localScale = Vector3.one;
                TankResearchItem tri = newTankItem.GetComponent<TankResearchItem>();
                tri.father = gridsGolden[coordX];
                tri.classType = tankTree.GetTankLevel();
            }
        }
        // The columns are parented and laid out only after they are filled. Position and scale are
        // reset after reparenting, before Reposition arranges them.
        foreach (var i in grids)
        {
            i.transform.parent = grid.transform;
            i.transform.position = Vector3.zero;
            i.transform.localScale = Vector3.one;
            i.Reposition();
        }

        foreach (var i in gridsGolden)
        {
            i.transform.parent = gridGolden.transform;
            i.transform.position = Vector3.zero;
            i.transform.localScale = Vector3.one;
            i.Reposition();
        }

        // DrawLine comes last because it reads the world positions of the laid-out items.
        DrawLine();
    }

    /// <summary>
    /// Hides every marker, then shows a tab's marker when any owned tank flagged m_isNew has an id
    /// starting with that tab's digit, e.g. a leading 3 lights news[1]. Ids with other leading
    /// digits change nothing.
    /// </summary>
    public void updateNewEffect()
    {
        foreach (var i in news) i.gameObject.SetActive(false);
        foreach (var i in Player.instance.tanks)
        {
            string info = i.data.ID.ToString().Substring(0, 1);
            switch (info)
            {
                case "1":
                    if (i.m_isNew)
                    {
                        news[0].gameObject.SetActive(true);
                    }

                    break;
                case "3":
                    if (i.m_isNew)
                    {
                        news[1].gameObject.SetActive(true);
                    }

                    break;
                case "4":
                    if (i.m_isNew)
                    {
                        news[2].gameObject.SetActive(true);
                    }

                    break;
                case "5":
                    if (i.m_isNew)
                    {
                        news[3].gameObject.SetActive(true);
                    }

                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// The reply's contents are not read; any such reply rebuilds the tree.
    /// </summary>
    void OnRecvTankDevListRsp(TankDevListRsp p)
    {
        buyedHandler();
    }

    /// <summary>
    /// args[0] is cast to PlayerTank and marked as newly bought once the rebuild is done.
    /// </summary>
    void OnBuyTank(GameEventType e, params object[] args)
    {
        buyedHandler();
        PlayerTank playerTank = args[0] as PlayerTank;
        playerTank.newBuy = true;
    }
    /// <summary>
    /// A segment between two world positions.
    /// </summary>
    public class SpriteLine
    {
        public Vector3 from;//worldPos
        public Vector3 to;//worldPos
        /// <summary>
        /// True when both segments have equal x at their from ends and at their to ends, and an
        /// endpoint of this segment lies within the other's y range, inclusive. For example,
        /// (0,0)-(0,5) against (0,3)-(0,10) is true because 5 lies in 3..10; only this segment's
        /// endpoints are tested.
        /// </summary>
        public bool isVCoincident(SpriteLine other)//padding will effect the result
        {
            if (from.x == other.from.x && to.x == other.to.x)
            {
                Vector3 low2 = other.from.y > other.to.y ? other.to : other.from;
                Vector3 high2 = other.from.y > other.to.y ? other.from : other.to;

                if (from.y >= low2.y && from.y <= high2.y)
                {
                    return true;
                }
                else if (to.y >= low2.y && to.y <= high2.y)
                {
                    return true;
                }

                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The horizontal counterpart: it needs equal y at both ends and tests this segment's x
        /// endpoints against the other's x range.
        /// </summary>
        public bool isHCoincident(SpriteLine other)
        {
            if (to.y == other.to.y && from.y == other.from.y)
            {
                Vector3 low2 = other.from.x > other.to.x ? other.to : other.from;
                Vector3 high2 = other.from.x > other.to.x ? other.from : other.to;
                if (from.x >= low2.x && from.x <= high2.x)
                {
                    return true;
                }
                else if (to.x >= low2.x && to.x <= high2.x)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// A chain of segments. The coincidence tests return true as soon as any segment pair matches,
    /// and AddPianYi shifts every segment by the same offset.
    /// </summary>
    public class SpritePolyline
    {
        public List<SpriteLine> lines = new List<SpriteLine>();
        public bool isVCoincident(SpritePolyline other)
        {
            bool vc = false;
            foreach (var i in lines)
            {
                foreach (var j in other.lines)
                {
                    vc = i.isVCoincident(j);
                    if (vc)
                    {
                        return vc;
                    }
                }
            }
            return vc;
        }
        public bool isHCoincident(SpritePolyline other)
        {
            bool hc = false;
            foreach (var i in lines)
            {
                foreach (var j in other.lines)
                {
                    hc = i.isHCoincident(j);
                    if (hc)
                    {
                        return hc;
                    }
                }
            }
            return hc;
        }
        public void AddPianYi(Vector3 pian)
        {
            foreach (var i in lines)
            {
                i.from += pian;
                i.to += pian;
            }
        }
    }
    /// <summary>
    /// Set by DrawLine and read by Update to ease the scroll view.
    /// </summary>
    public Vector3 offset = Vector3.zero;
    public Vector3 targetPosition = Vector3.zero;
    public float speed = 10;
    /// <summary>
    /// Pairs each tree entry's item with the item of its prerequisite and skips entries whose item
    /// or prerequisite item is not on screen. The grids are laid out and the scroll view reset
    /// before world positions are read, so each line starts from final positions.
    /// </summary>
    public void DrawLine()
    {
        foreach (var i in renders)
        {
            Destroy(i.gameObject);
        }
        renders.Clear();

        List<List<GameObject>> contactList = new List<List<GameObject>>();
        foreach (var treedata in Table.TankTree.datas)
        {
            TankResearchItem front = FindTankResearchItem(treedata.Value);
            TankResearchItem behind = FindTankResearchItemFront(treedata.Value);
            if (behind != null && front != null)
            {
                List<GameObject> item = new List<GameObject>();
                item.Add(behind.gameObject);
                item.Add(front.gameObject);
                contactList.Add(item);
            }
        }
        grid.sorting = UIGrid.Sorting.None;
        grid.Reposition();
        gridGolden.Reposition();
        scrollView.ResetPosition();

        // The target moves 300 left and rises by the tallest golden column times its cell height;
        // with 3 golden items and a cell height of 100, it rises 300. gridsGolden[0] exists
        // because CreateGoldenGrids always makes 10 columns.
        offset = new Vector3(-300f, GetMaxGoldenHight() * gridsGolden[0].cellHeight);
        targetPosition = scrollView.transform.localPosition + offset;
        needMove = true;
        List<SpritePolyline> polylines = new List<SpritePolyline>();
        foreach (var con in contactList)
        {
            SpritePolyline tempPolyline = new SpritePolyline();
            // Each pair holds two objects, so every polyline gets a single segment, running from
            // the prerequisite to the dependent tank.
            for (int i = 1; i < con.Count; i++)
            {
                SpriteLine tempLine = new SpriteLine();
                tempLine.from = con[i - 1].transform.position;
                tempLine.to = con[i].transform.position;
                tempPolyline.lines.Add(tempLine);
            }
            polylines.Add(tempPolyline);
        }

        int index = 0;
        foreach (var keyValue in polylines)
        {
            SpriteLineRenderer renderer = null;
            if (index >= renders.Count)
            {
                // Each polyline gets its own renderer on the UI layer under the scroll view, so
                // its lines scroll with the items.
                GameObject obj = new GameObject("line" + index);
                obj.layer = LayerMask.NameToLayer("UI");
                renderer = obj.AddComponent<SpriteLineRenderer>();
                Common.AddToParent(renderer.transform, scrollView.transform);
                renders.Add(renderer);
            }
            else
            {
                renderer = renders[index];
            }
            for (int i = 0; i < keyValue.lines.Count; i++)
            {
                DrawLine(renderer, keyValue.lines[i].from,
                    keyValue.lines[i].to, Vector3.zero);
            }
            index++;
        }
    }

    /// <summary>
    /// Moves both world points into the scroll view's local space, drops z and adds pian. An
    /// axis-aligned pair draws one segment; any other draws an elbow through the midpoint x, e.g.
    /// (0,0) to (100,50) goes through (50,0) and (50,50).
    /// </summary>
    public void DrawLine(SpriteLineRenderer lr, Vector3 font, Vector3 current, Vector3 pian)
    {
        if (lr)
        {
            Vector3 tempCur = scrollView.transform.InverseTransformPoint(font);
            Vector3 tempFont = scrollView.transform.InverseTransformPoint(current);
            Vector3 from = new Vector3(tempCur.x, tempCur.y);
            Vector3 to = new Vector3(tempFont.x, tempFont.y);
            from += pian;
            to += pian;
            if (from.y == to.y || from.x == to.x)
            {
                lr.DrawLine(from, to);
            }
            else
            {
                Vector3[] points = { new Vector3(from.x, from.y, 0),
                new Vector3((from.x) * 0.5f + (to.x) * 0.5f, from.y, 0),
            new Vector3((from.x) * 0.5f + (to.x) * 0.5f, to.y, 0),
            new Vector3(to.x, to.y, 0)};
                lr.DrawLines(points);
            }
            lr.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills an existing object: makes it visible, names it after the tank ID, links it to this
    /// screen, refreshes it and adds it to items.
    /// </summary>
    public void AddTankItem(GameObject go, Table.Tank info, Table.TankTree treeData)
    {
        go.GetComponent<UISprite>().alpha = 1;

        go.name = info.ID.ToString();
        TankResearchItem tri = go.GetComponent<TankResearchItem>();

        tri.tankResearch = this;
        Refresh(tri, info, treeData);
        items.Add(tri);
    }

    /// <summary>
    /// 根据坦克数据，创建树节点 
    /// </summary>
    public GameObject AddTankItem(Table.Tank info, Table.TankTree treeData)
    {
        // A new item from the prefab, already refreshed and in items; the caller must parent and
        // position it.
        GameObject obj = Common.GenerateResource("UI/TankResearch/TankResearchItem");

        obj.name = info.ID.ToString();
        TankResearchItem tri = obj.GetComponent<TankResearchItem>();
        tri.tankResearch = this;
        Refresh(tri, info, treeData);
        items.Add(tri);

        return obj;
    }

    /// <summary>
    /// Linear search of the current items by tree ID; returns null for a null entry or one not
    /// built in this nation's tree.
    /// </summary>
    public TankResearchItem FindTankResearchItem(Table.TankTree tr)
    {
        TankResearchItem result = null;
        if (tr != null)
        {
            foreach (var item in items)
            {
                if (item.m_curTankTreeData.ID == tr.ID)
                {
                    result = item;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Finds the prerequisite entry whose GetUnLockTankModelID string equals FrontTankID as a
    /// string; "0" means none. The first match wins, and it is then mapped to its on-screen item.
    /// </summary>
    public TankResearchItem FindTankResearchItemFront(Table.TankTree treeData)
    {
        string frontTankId = treeData.FrontTankID.ToString();
        Table.TankTree front = null;
        if (!string.IsNullOrEmpty(frontTankId) && frontTankId != "0")
        {
            foreach (var keyValue in Table.TankTree.datas)
            {
                if (keyValue.Value.GetUnLockTankModelID() == frontTankId)
                {
                    front = keyValue.Value;
                    break;
                }
            }
        }

        if (front == null)
        {
            return null;
        }
        return FindTankResearchItem(front);
    }

    /// <summary>
    /// Binds the tank row, the tree row and the owned tank, which is null if not owned, then lets
    /// the item redraw; a null item is ignored.
    /// </summary>
    public void Refresh(TankResearchItem item, Table.Tank detail, Table.TankTree treeData)
    {
        if (item != null)
        {
            item.m_curTankData = detail;
            item.m_curTankTreeData = treeData;
            item.playerTankData = getIsExitsTank(treeData.TankID);
            item.updateData();
        }
    }

    /// <summary>
    /// 判断玩家是否已经拥有该坦克
    /// </summary>
    /// <param name="tankId"></param>
    /// <returns></returns>
    public PlayerTank getIsExitsTank(uint tankId)
    {
        // Matches tankTempId against TankID cast to int and returns the first owned tank found, or
        // null.
        PlayerTank res = null;
        int tankidint = (int)tankId;
        foreach (var i in Player.instance.tanks)
        {
            if (i.tankTempId == tankidint)
            {
                res = i;
                break;
            }
        }
        return res;
    }
    #region 生命周期函数
    /// <summary>
    /// While the screen is open, OnBuyTank handles TankResearchBuy instead of
    /// UserTankListHandle.OnGetTank. The leading digit of the selected tank's id opens the matching
    /// tab; any other digit leaves no tab open and the grids empty.
    /// </summary>
    public override void OnInit(Parameters param)
    {
        Proto.delegate_TankDevListRsp += OnRecvTankDevListRsp;
        EventManager.Instance.Reg(GameEventType.TankResearchBuy, OnBuyTank);
        EventManager.Instance.UnReg(GameEventType.TankResearchBuy, UserTankListHandle.OnGetTank);

        string tankid = Player.instance.currentSelectedTank.id.ToString()
            .Substring(0, 1);
        switch (tankid)
        {
            case "1":
                OnClickTankTree(nations[0]);
                break;
            case "3":
                OnClickTankTree(nations[1]);
                break;
            case "4":
                OnClickTankTree(nations[2]);
                break;
            case "5":
                OnClickTankTree(nations[3]);
                break;
            default:
                break;
        }
        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
    }

    /// <summary>
    /// Reverses OnInit: turns blur off, gives TankResearchBuy back to UserTankListHandle.OnGetTank
    /// and drops both of this screen's handlers.
    /// </summary>
    public override void OnExit()
    {
        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
        EventManager.Instance.Reg(GameEventType.TankResearchBuy, UserTankListHandle.OnGetTank);
        EventManager.Instance.UnReg(GameEventType.TankResearchBuy, OnBuyTank);
        Proto.delegate_TankDevListRsp -= OnRecvTankDevListRsp;
    }
    #endregion

}
