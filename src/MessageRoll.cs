/*
 * Scrolls marquee messages from right to left inside a parent widget. AddMessage activates the
 * marquee, spawns a label item, places it after the queued items and sets its tween. Update
 * destroys items that have reached their end and hides the marquee once none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageRoll : MonoBehaviour {

    public static MessageRoll instance;
    /// <summary>
    /// marquee的父级，在这里发消息，全部在父级中跑步
    /// </summary>
    /// 
    public UIWidget parent;

    List<Transform> trans=new List<Transform>(); 

    private float speed = 100;
	// Use this for initialization
    void Awake()
    {
    }
	void Start () {

	}

    public void AddMessage(string msg)
    {
        gameObject.SetActive(true);
        GameObject Msg = UIManager.Instance.CreateUI("UI/Common/MessageRollItem");
        Msg.transform.parent = parent.transform;
        Msg.transform.localScale = Vector3.one;
        // The first item starts at the parent's right edge.
        if (trans.Count==0)
        {
            Msg.transform.localPosition = Vector3.zero + new Vector3(parent.width/2, 0, 0);

        }
        else if (trans.Count==1)
        {
           
            Vector3 itemPos = trans[0].transform.localPosition;
            float itemwidth = itemPos.x + trans[0].GetComponent<UILabel>().width;
            float width = parent.width/2-500;
            Util.Log(itemwidth +" "+ width);
            if (itemwidth < width)
            {
                Msg.transform.localPosition = Vector3.zero + new Vector3(parent.width / 2, 0, 0);
            }
            else
            {
                Msg.transform.localPosition = new Vector3(trans[trans.Count - 1].localPosition.x + trans[trans.Count - 1].GetComponent<UILabel>().width + 500, 0, 0);
            }
        }
        else
        {
            Msg.transform.localPosition = new Vector3(trans[trans.Count - 1].localPosition.x + trans[trans.Count - 1].GetComponent<UILabel>().width + 500, 0, 0);
        }
        trans.Add(Msg.transform);

        UILabel msgLabel = Msg.GetComponent<UILabel>();
        msgLabel.text = msg;
        TweenPosition tween = msgLabel.GetComponent<TweenPosition>();
        Vector3 from = Msg.transform.localPosition;
        Vector3 to = new Vector3(-msgLabel.width- parent.width/2, 0);
        tween.from = from;
        tween.to = to;
        // This gives every item a speed of 100 units per second: with a parent width of 1600, a
        // label 200 wide goes from 800 to -1000 in 18 seconds.
        tween.duration = (from.x - to.x)/speed;

    }
    
    void Update () 
    {
        for (int i = 0;i<trans.Count;i++)
        {
            // An item within 1 unit of its tween end counts as finished.
            if ((trans[i].transform.localPosition - trans[i].GetComponent<TweenPosition>().to).magnitude <= 1)
            {
                DestroyImmediate(trans[i].gameObject);
                trans.RemoveAt(i);
            }
        }
        if (trans.Count==0)
        {
            gameObject.SetActive(false);
        }
	}

    void OnDestroy()
    {
        instance = null;
    }
}
