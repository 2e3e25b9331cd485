/*
 * Drives a looping carousel that shows a longer data list through a fixed set of child widgets.
 * Start wraps each child in a UISpecialItem, lays the children out with SetView, fills datas and
 * calls Refresh. When a drag ends, the Move* methods step the shared index with wraparound and
 * call Move on every item, and after duration the labels are refreshed. Each child's delta, its
 * signed slot relative to the centre, links layout and data: Refresh shows datas[(delta + index)
 * mod count] on that child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISpecialView : MonoBehaviour
{
    public int index;
    public bool horizontal;
    public bool vetical;
    float time;
    public Vector2 size;
    public float duration;
    public float scale;
    public float offset;
    /// <summary>
    /// Filled in Start from the direct children in hierarchy order; each child's position in this
    /// list becomes its item index.
    /// </summary>
    public List<Transform> childs = new List<Transform>();
    public int cellHeight = 100;
    public int cellWidth = 200;
    public List<object> datas = new List<object>();

    void Start()
    {
        //从子物体集中，初始化子物体
        for (var i = 0; i < transform.childCount; i++)
        {
            childs.Add(transform.GetChild(i));
        }
        for (var i = 0; i < childs.Count; i++)
        {
            var item = NGUITools.AddMissingComponent<UISpecialItem>(childs[i].gameObject);
            item.specialView = this;
            item.index = i;
        }

        //尺寸
        size = GetComponent<UIPanel>().GetViewSize();

        //拖拽结束的时候，移动一次子物体
        UIEventListener.Get(gameObject).onDragEnd = OnEndDrag;

        // SetView must run before Refresh, because Refresh reads the delta values that SetView
        // stores on each item.
        SetView();

        AddData(10);
        AddData(11);
        AddData(12);
        AddData(13);
        AddData(14);
        AddData(15);
        AddData(16);
        AddData(17);
        AddData(18);
        AddData(19);
        AddData(20);
        AddData(21);
        AddData(22);
        AddData(23);
        AddData(24);
        AddData(25);
        Refresh();
    }

    //添加数据
    public void AddData(object data)
    {
        datas.Add(data);
    }

    //刷新界面
    public void Refresh()
    {
        var mid = (int)(childs.Count * 0.5f);
        for (var i = 0; i < childs.Count; i++)
        {
            var delta = childs[i].GetComponentInChildren<UISpecialItem>().delta;
            // Adding datas.Count keeps the sum non-negative for negative deltas: with 16 items,
            // index 0 and delta -2 the result is 14. datas must hold at least one item.
            var dataIndex = (delta + datas.Count + index) % datas.Count;

            //这一行要看你子物体表现内容了
            childs[i].GetComponentInChildren<UILabel>().text = datas[dataIndex].ToString();
        }
    }

    IEnumerator OnRefresh()
    {
        // Delays the label update by duration, the same interval OnEndDrag uses as its cooldown.
        yield return new WaitForSeconds(duration);
        Refresh();
    }

    //拖动结束时候，设置子物体位置
    void OnEndDrag(GameObject go)
    {
        // A drag that ends within duration of the last accepted one is ignored, so there is at
        // most one step per interval.
        if (Time.time > time + duration)
        {
            time = Time.time;
            if (vetical)
            {
                // A drag toward negative y calls MoveUp, which lowers index; any other drag moves
                // down.
                if (UICamera.currentTouch.delta.y < 0)
                {
                    MoveUp();
                }
                else if (UICamera.currentTouch.delta.y >= 0)
                {
                    MoveDown();
                }
            }
            // If both axes are enabled, one drag applies a step on each axis.
            if (horizontal)
            {
                if (UICamera.currentTouch.delta.x < 0)
                {
                    MoveRight();
                }
                else if (UICamera.currentTouch.delta.x >= 0)
                {
                    MoveLeft();
                }
            }
            StartCoroutine(OnRefresh());
        }
    }

    //设置初试视图
    public void SetView()
    {
        var mid = (int)(childs.Count * 0.5f);
        for (var i = 0; i < childs.Count; i++)
        {
            // Maps list positions to signed slots: for 5 children mid is 2, and i = 0..4 gives 0,
            // 1, 2, -2, -1, so the second half wraps to negative slots.
            var delta = i > mid ? -mid + Mathf.Abs(i - mid) - 1 : i;
            // Items shrink linearly by scale per slot away from the centre; with scale 0.1, slot
            // ±2 gets 0.8.
            childs[i].transform.localScale = Vector3.one * (1 - Mathf.Abs(scale * delta));
            if (vetical)
            {
                childs[i].transform.localPosition = new Vector3(0, cellHeight * delta + offset, 0);
            }
            if (horizontal)
            {
                // Horizontal placement is applied after vertical, so with both flags set the item
                // ends up on the x axis.
                childs[i].transform.localPosition = new Vector3(cellWidth * delta + offset, 0, 0);
            }
            // The centre item gets depth 0 and outer items lower depths, so the centre draws on
            // top.
            childs[i].gameObject.GetComponent<UIWidget>().depth = -Mathf.Abs(delta);
            childs[i].GetComponent<UISpecialItem>().delta = delta;
            childs[i].GetComponent<UISpecialItem>().oldDelta = delta;
        }
    }

    public void MoveUp()
    {
        // index wraps into 0..datas.Count-1, so it stays a valid offset for Refresh.
        index--;
        if (index < 0)
        {
            index = datas.Count - 1;
        }
        if (index >= datas.Count)
        {
            index = 0;
        }
        foreach (var child in childs)
        {
            child.gameObject.GetComponent<UISpecialItem>().Move(UISpecialItem.Direction.Up);
        }
    }

    public void MoveDown()
    {
        index++;
        if (index < 0)
        {
            index = datas.Count - 1;
        }
        if (index >= datas.Count)
        {
            index = 0;
        }
        foreach (var child in childs)
        {
            child.gameObject.GetComponent<UISpecialItem>().Move(UISpecialItem.Direction.Down);
        }
    }

    public void MoveLeft()
    {
        index--;
        if (index < 0)
        {
            index = datas.Count - 1;
        }
        if (index >= datas.Count)
        {
            index = 0;
        }
        foreach (var child in childs)
        {
            child.gameObject.GetComponent<UISpecialItem>().Move(UISpecialItem.Direction.Left);
        }
    }

    public void MoveRight()
    {
        index++;
        if (index < 0)
        {
            index = datas.Count - 1;
        }
        if (index >= datas.Count)
        {
            index = 0;
        }
        foreach (var child in childs)
        {
            child.gameObject.GetComponent<UISpecialItem>().Move(UISpecialItem.Direction.Right);
        }
    }

    void Update()
    {
    }
}
