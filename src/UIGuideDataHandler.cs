/*
 * Holds the guide data that UIGuideManager reads. Init loads two JSON resources into a sequence
 * list and a trigger list. BindMask decodes the saved progress mask into the next sequence id and
 * the finished trigger indices. GetCurrentSequenceGuide returns the guide whose id equals that
 * sequence id, so Init must run before it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIGuideDataHandler
{
	public static UIGuideList sequenceDatas;
	public static UIGuideList triggerDatas;
	protected static UIGuideData currentSequenceGuideData = null;
	public static int sequenceIdx = 0;

	public static List<int> finishedTriggerGuide = new List<int>();

    public static void BindMask(int mask)
    {
        // The low 8 bits hold the last finished sequence id, and the next one is that plus one.
        // Example: mask 0x0503 has low byte 3, so sequenceIdx becomes 4; bits 8 and 10 are set, so
        // finished triggers are 0 and 2.
        sequenceIdx = (mask & 0xff) + 1;

        finishedTriggerGuide.Clear();
        // Bits 8..31 map to trigger indices 0..23.
        for (int i = 8; i < 32; i++)
        {
            if (((mask >> i) & 0x01) == 1)
            {
                finishedTriggerGuide.Add(i - 8);
            }
        }
    }

    public static void Init()
    {
        TextAsset json = Common.LoadResource("Guide/GuideData") as TextAsset;
        sequenceDatas = JsonMapper.ToObject<UIGuideList>(new JsonReader(json.text));

        json = Common.LoadResource("Guide/GuideData_Trigger") as TextAsset;
        triggerDatas = JsonMapper.ToObject<UIGuideList>(new JsonReader(json.text));

        sequenceDatas.Init(UIGuideManager.Type.sequence);
        triggerDatas.Init(UIGuideManager.Type.trigger);

        Debug.Log(sequenceDatas.datas.Count);
        Debug.Log(triggerDatas.datas.Count);
    }

    public static UIGuideData GetCurrentSequenceGuide()
    {
        // A cached guide is returned until it is done, even if sequenceIdx has changed in the
        // meantime.
        if (currentSequenceGuideData != null && !currentSequenceGuideData.done)
        {
            return currentSequenceGuideData;
        }

        for (int i = 0; i < sequenceDatas.datas.Count; i++)
        {
            if (sequenceDatas.datas[i].id == sequenceIdx)
            {
                currentSequenceGuideData = sequenceDatas.datas[i];
                return currentSequenceGuideData;
            }
        }
        // Null when no sequence guide has this id, for example after the last one; the manager
        // then tries trigger guides.
        return null;
    }
}
