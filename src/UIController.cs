using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of a screen that UIManager pushes: it gets its parameters in OnInit and leaves in
/// OnExit, takes the bus's events in OnEvent, and switches pages with the buttons it holds (index
/// is the shown page, -1 before any): the view of the chosen button shows, the others hide.
/// </summary>
public class UIController : MonoBehaviour, DortaLix.EventHandle
{
    public GameObject[] buttons = new GameObject[0];
    /// <summary>
    /// The content of each page, in the order of buttons (a screen may hold none).
    /// </summary>
    public GameObject[] views = new GameObject[0];
    public int index = -1;

    public virtual void Awake()
    {
        foreach (GameObject button in buttons)
        {
            if (button != null)
                UIEventListener.Get(button).onClick = OnSelectPage;
        }
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnInit(Parameters p)
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void OnEvent(DortaLix.Event e)
    {
    }

    /// <summary>
    /// The page of the button go is now the shown one: its view shows, the other views hide.
    /// </summary>
    public virtual void OnSelectPage(GameObject go)
    {
        index = System.Array.IndexOf(buttons, go);
        for (int i = 0; i < views.Length; i++)
        {
            if (views[i] != null && i != index)
                views[i].SetActive(false);
        }
        if (index >= 0 && index < views.Length && views[index] != null)
            views[index].SetActive(true);
    }

    public void HandleEvent(GameEventType type, object[] args)
    {
        OnEvent(new DortaLix.Event(type, args));
    }

    /// <summary>
    /// Shows one item view per data in grid: the grid's own item views are reused in order, copies
    /// of template are added for the rest, and views left over are hidden. Each view gets its
    /// parent, its data and its index, then the grid lays them out.
    /// </summary>
    public static void Refresh<TItem, TData>(UIGrid grid, IEnumerable<TData> datas, TItem template, MonoBehaviour parent) where TItem : UIScrollItemInterface<TData>
    {
        List<TItem> views = new List<TItem>();
        Transform t = grid.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            TItem view = t.GetChild(i).GetComponent<TItem>();
            if (view != null)
                views.Add(view);
        }
        int n = 0;
        foreach (TData data in datas)
        {
            TItem view;
            if (n < views.Count)
            {
                view = views[n];
            }
            else
            {
                view = Object.Instantiate(template);
                Common.AddToParent(view.transform, t);
                views.Add(view);
            }
            view.gameObject.SetActive(true);
            view.SetParent(parent);
            view.Refresh(data);
            view.SetIndex(n);
            n++;
        }
        for (; n < views.Count; n++)
            views[n].gameObject.SetActive(false);
        grid.Reposition();
    }
}
