/*
 * Target type for deserialising the guide JSON; after loading, Init passes the guide type on to
 * every entry.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

using Random = UnityEngine.Random;

public class UIGuideList
{
    public List<UIGuideData> datas = new List<UIGuideData>();

    public UIGuideList()
    {

    }

    public void Init(UIGuideManager.Type type)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            datas[i].Init(type);
        }
    }
}
