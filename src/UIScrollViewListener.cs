/*
 * Watches a UIScrollView on the same object and turns drags into whole-cell moves. At Start it
 * reads the movement axis and the child UIGrid's cell size, hooks clicks on the grid's widgets,
 * hooks drags on UIDragScrollView children, and records the view's local position as a baseline.
 * GetFirst converts the distance moved from that baseline into a cell index. Drag start stores it,
 * drag moves update first, and drag end reports oldFirst - first through onDragItem. Clicks report
 * the object and its grid index through onSelectItem.
 */
using UnityEngine;

public class UIScrollViewListener: MonoBehaviour
{
    public delegate void OnDragItem(int delta);

    public delegate void OnSelectItem(GameObject go, int index);

    public UIScrollView uiScrollView;
    public OnDragItem onDragItem;
    public OnSelectItem onSelectItem;
    public float cellWidth;
    public float cellHeight;
    public bool vertical;
    public bool horizontal;
    private int first;
    private int oldFirst;
    private int delta;
    private UIGrid grid;
    private Vector3 pos;

    void Start()
    {
        uiScrollView = gameObject.GetComponent<UIScrollView>();
        // Unrestricted movement sets neither flag, so GetFirst returns 0. If both flags are true,
        // the vertical result wins.
        if (uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            horizontal = true;
        }
        if (uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            vertical = true;
        }
        grid = gameObject.GetComponentInChildren<UIGrid>();
        cellWidth = grid.cellWidth;
        cellHeight = grid.cellHeight;
        // Only widgets found at Start get click handlers.
        UIWidget[] ws = grid.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in ws)
        {
            UIEventListener.Get(w.gameObject).onClick += OnItemClick;
        }
        UIDragScrollView[] sds = gameObject.GetComponentsInChildren<UIDragScrollView>();
        foreach (UIDragScrollView sd in sds)
        {
            if (sd)
                UIEventListener.Get(sd.gameObject).onDragStart += OnScrollViewDragStart;
            if (sd)
                UIEventListener.Get(sd.gameObject).onDragEnd += OnScrollViewDragEnd;
            if (sd)
                UIEventListener.Get(sd.gameObject).onDrag += OnScrollViewDrag;
        }

        pos = gameObject.transform.localPosition;
    }

    void OnItemClick(GameObject go)
    {
        if (onSelectItem != null)
        {
            onSelectItem(go, grid.GetIndex(go.transform));
        }
        Util.Log("onSelectItem " + grid.GetIndex(go.transform));
    }

    public int GetFirst()
    {
        int f = 0;
        if (horizontal)
        {
            Vector3 curPos = gameObject.transform.localPosition;
            // Casts and integer division truncate toward zero. For example, a baseline x of 0, a
            // current x of -250 and a cellWidth of 100 give cell 2.
            f = (-(int)curPos.x + (int)pos.x) / (int)cellWidth;
        }

        if (vertical)
        {
            // Vertical lists count cells as local y rises above the baseline.
            f = ((int)gameObject.transform.localPosition.y - (int)pos.y) / (int)cellHeight;
        }

        return f;
    }

    public void RegisterSlider(bool horizontal, UISlider slider)
    {
        // A null slider is ignored. Registering the same slider again adds its handlers a second
        // time.
        if (!slider)
            return;
        if (horizontal)
        {
            uiScrollView.horizontalScrollBar = slider;
            UIEventListener.Get(uiScrollView.horizontalScrollBar.gameObject).onDrag += OnScrollViewDrag;
            UIEventListener.Get(uiScrollView.horizontalScrollBar.gameObject).onDragStart += OnScrollViewDragStart;
            UIEventListener.Get(uiScrollView.horizontalScrollBar.gameObject).onDragEnd += OnScrollViewDragEnd;
        }
        else
        {
            uiScrollView.verticalScrollBar = slider;
            UIEventListener.Get(uiScrollView.verticalScrollBar.gameObject).onDrag += OnScrollViewDrag;
            UIEventListener.Get(uiScrollView.verticalScrollBar.gameObject).onDragStart += OnScrollViewDragStart;
            UIEventListener.Get(uiScrollView.verticalScrollBar.gameObject).onDragEnd += OnScrollViewDragEnd;
        }
    }

    void OnScrollViewDrag(GameObject go, Vector2 delta)
    {
        int temp = GetFirst();
        if (temp != first)
        {
            first = temp;
            Util.Log("OnDrag -> " + first);
        }
    }

    void OnScrollViewDragEnd(GameObject go)
    {
        // For example, first 1 at drag start and 4 at drag end gives a delta of -3. first only
        // changes inside OnScrollViewDrag.
        delta = oldFirst - first;
        if (onDragItem != null)
        {
            onDragItem(delta);
        }
        Util.Log("Delta -> " + delta);
    }

    void OnScrollViewDragStart(GameObject go)
    {
        oldFirst = GetFirst();
    }
}
