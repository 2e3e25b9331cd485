/*
 * Shop window controller that opens on the tab named by its page parameter and keeps itself in the
 * static instance that ShopData uses to redraw the page.
 */
using UnityEngine;
using DortaLix;


public class ShopView : UIController{
    public int idx = 1;
    public static ShopView instance = null;
    void Awake() {
        base.Awake();
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        
    }

    public void OnDestroy() {
        instance = null;
    }

    // Update is called once per frame
	void Update () 
    {
	
	}

    public override void OnInit(Parameters p)
    {
        if (p != null && !p.isEmpty())
        {
            // "page=0" selects buttons[0]; with no parameters, idx keeps its last value, which
            // starts at 1.
            idx = int.Parse(p.GetValue("page"));
            OnSelectPage(buttons[idx]);
        }
        else
        {
            OnSelectPage(buttons[idx]);
        }
    }

    public void Refresh()
    {
        OnSelectPage(buttons[idx]);
    }
}
