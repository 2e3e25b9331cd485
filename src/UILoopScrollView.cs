/*
 * Recycles a small pool of NGUI items to show a long list, keeping only enough children for the
 * visible area plus three. As the view scrolls, items leaving one end are rebound to newly exposed
 * data and moved to the other end. Set binds the data and lays out the first items, and LateUpdate
 * turns scroll distance into a new start index and flags a reload. The next frame's Update applies
 * that reload through Refresh. Child order follows data order, so child 0 holds the item at start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILoopScrollView<Data, Type> : MonoBehaviour where Type : UIScrollItemInterface<Data>
{
    public UIScrollView view;
    public UIGrid grid;
    public UIPanel pannel;
    public Vector3 orignPostion;
    public Vector2 originOffset;
    public Vector2 movePosition;
    public Vector2 viewSize;

    public int start;
    public int end;
    public int length;
    public int offset;
    public bool needReload;
    public IList<Data> data;
    public Type item;
    public MonoBehaviour parent;
    public int perLine = 1;

    public UILoopScrollView()
    {
    }

    public virtual void Set(UIScrollView view, UIGrid grid, MonoBehaviour parent, IList<Data> data, Type item, bool reset = false)
    {
        // Scroll position is restored when a different list object is passed or reset is
        // requested.
        if (this.data != null && !this.data.Equals(data) || reset) {
            Reset();
        }
        this.view = view;
        this.grid = grid;
        this.parent = parent;
        this.item = item;
        this.data = data;
        CaculateIndex();
        Refresh();
    }

    public void CaculateIndex()
    {
        UIPanel viewPanel = view.GetComponent<UIPanel>();
        // Origin position and clip offset are captured only when a new panel is seen, so scroll
        // distance is measured from that first layout.
        if (pannel != viewPanel) {
            orignPostion = view.transform.localPosition;
            originOffset = viewPanel.clipOffset;
        }
        pannel = viewPanel;
        viewSize = pannel.GetViewSize();

        start = 0;
        offset = 0;
        if (view.movement == UIScrollView.Movement.Horizontal) {
            // Example: a 600-wide view with 100-wide cells keeps 6 + 3 = 9 items.
            length = Mathf.FloorToInt(viewSize.x / grid.cellWidth) + 3;
            end = start + length;
        } else if (view.movement == UIScrollView.Movement.Vertical) {
            this.perLine = (grid.maxPerLine == 0) ? 1 : grid.maxPerLine;
            // Example: 3 per line, a 500-high view and 100-high cells give 3 * 5 + 3 = 18 items.
            length = perLine * Mathf.FloorToInt(viewSize.y / grid.cellHeight) + 3;
            end = start + length;
        }

        if (length >= data.Count) {
            length = data.Count;
        }

        int childCount = grid.transform.childCount;
        // Only missing children are created here; extras beyond length are hidden by Refresh.
        for (int i = childCount; i < length; i++) {
            Type obj = GameObject.Instantiate<Type>(item);
            Common.AddToParent(obj.transform, grid.transform);
        }

        // 复写Item数据
        for (int i = 0; i < length; i++) {
            Transform tr = grid.transform.GetChild(i);
            Type ui = tr.gameObject.GetComponent<Type>();
            if (!ui.gameObject.activeSelf) {
                ui.gameObject.SetActive(true);
            }
            ui.Refresh(data[i]);
            if (parent) {
                ui.SetParent(parent);
            }
            ui.SetIndex(i);
            if (view.movement == UIScrollView.Movement.Horizontal) {
                ui.transform.localPosition = new Vector3(i * grid.cellWidth, 0f);
            } else {
                // Example: with 3 per line, item 7 sits at column 1, row 2.
                ui.transform.localPosition = new Vector3((i % perLine) * grid.cellWidth, -Mathf.FloorToInt(i / perLine) * grid.cellHeight, 0f);
            }
        }
    }

    // 归位
    public virtual void Reset()
    {
        if (view) {
            view.transform.localPosition = orignPostion;
        }
        if (pannel) {
            pannel.clipOffset = originOffset;
        }
    }

    public virtual void Update()
    {
        if (!view) {
            return;
        }
        Vector3 offset = view.transform.localPosition - orignPostion;
        // X is negated so that scrolling content left gives a positive distance; y is positive as
        // content moves up.
        movePosition = new Vector2(-offset.x, offset.y);
        if (needReload) {
            Refresh();
        }
    }

    public virtual void LateUpdate()
    {
        if (data == null) {
            return;
        }
        needReload = false;
        if (view.movement == UIScrollView.Movement.Horizontal) {
            // Example: 350 scrolled with 100-wide cells gives index 3. A negative index, or one
            // past data.Count - length, is ignored.
            int index = Mathf.FloorToInt(movePosition.x / grid.cellWidth);
            if (index >= 0 && index <= data.Count - length && start != index) {
                offset = index - start;
                start = index;
                end = start + length;
                needReload = true;
            }
        } else if (view.movement == UIScrollView.Movement.Vertical) {
            // Rounded to a whole row so start lands at the first item of a line, except when capped
            // at the end of the list.
            int index = Mathf.FloorToInt(movePosition.y / grid.cellHeight) * perLine;
            index = Mathf.Min(index, data.Count - length);
            if (index >= 0 && index <= data.Count - length && start != index) {
                offset = index - start;
                start = index;
                end = start + length;
                needReload = true;
            }
        }
    }

    public virtual void Refresh()
    {
        // Each step of offset takes the item that left the view: child 0 when moving forward, the
        // last child when moving back. It binds that item to a newly exposed index and moves it to
        // the opposite end of the sibling order. Example with length 9: start going from 2 to 4
        // gives end 13 and rebinds 11, then 12; going from 4 to 2 rebinds 3, then 2.
        int absOffset = Mathf.Abs(offset);
        int childCount = grid.transform.childCount;
        for (int i = 0; i < absOffset; i++) {
            Type ui = default(Type);
            int index = 0;
            if (offset > 0) {
                index = end - offset + i;
            } else {
                index = start - offset - i - 1;
            }
            Transform tr = null;
            if (offset > 0) {
                tr = grid.transform.GetChild(0);
            } else {
                tr = grid.transform.GetChild(length - 1);
            }

            ui = tr.gameObject.GetComponent<Type>();
            if (!ui.gameObject.activeSelf) {
                ui.gameObject.SetActive(true);
            }
            ui.Refresh(data[index]);
            if (parent) {
                ui.SetParent(parent);
            }
            ui.SetIndex(index);
            if (view.movement == UIScrollView.Movement.Horizontal) {
                ui.transform.localPosition = new Vector3(index * grid.cellWidth, 0f);
                if (offset > 0) {
                    ui.transform.SetSiblingIndex(length - 1);
                } else {
                    ui.transform.SetSiblingIndex(0);
                }
            } else {
                ui.transform.localPosition = new Vector3((index % perLine) * grid.cellWidth, -Mathf.FloorToInt((index / perLine)) * grid.cellHeight, 0f);
                if (offset > 0) {
                    ui.transform.SetSiblingIndex(length - 1);
                } else {
                    ui.transform.SetSiblingIndex(0);
                }
            }
        }

        // Children past length, left over from a longer list, are hidden.
        for (int i = length; i < childCount; i++) {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
