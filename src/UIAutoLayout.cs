/*
 * Stacks the active child widgets other than bg downwards from the first, each one touching the
 * one above, and sizes bg to cover the total height.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAutoLayout : MonoBehaviour
{
    public UISprite bg;
    void Start()
    {
        Excute();
    }

    public void Excute()
    {
        List<UIWidget> items = new List<UIWidget>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                var wdt = transform.GetChild(i).GetComponent<UIWidget>();
                if (wdt != bg)
                {
                    items.Add(wdt);
                }
            }
        }
        // Needs at least one active child besides bg; items[0] keeps its position and sets the
        // top.
        int height = items[0].height;
        for (int i = 1; i < items.Count; i++)
        {
            // Centres are half of each height apart: a 40-high item under a 20-high one sits 30
            // lower.
            items[i].transform.localPosition = new Vector3(items[i].transform.localPosition.x, items[i - 1].transform.localPosition.y) -
                              new Vector3(0, items[i - 1].height * .5f + items[i].height * .5f);
            height += items[i].height;
        }

        if (bg)
        {
            // bg's top meets the top edge of items[0], and its centre drops by half the summed
            // height.
            bg.transform.localPosition = new Vector3(bg.transform.localPosition.x, items[0].transform.localPosition.y + items[0].height * .5f) -
                             new Vector3(0, height * .5f);
            bg.GetComponent<UIWidget>().SetDimensions(bg.width, height);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
