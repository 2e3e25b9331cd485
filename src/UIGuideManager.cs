/*
 * Drives tutorial guides each frame outside loading and battle. The current guide keeps running
 * while its Update returns true. Otherwise the next sequence guide is tried, and only when none is
 * left are unfinished trigger guides tried in list order. Progress is one int mask, with the
 * sequence in the low byte and trigger flags from bit 8 up. Each change is decoded again through
 * UIGuideDataHandler.BindMask and sent to the server.
 */
using UnityEngine;

public class UIGuideManager : MonoBehaviour
{
    public enum Type
    {
        trigger = 0,
        sequence = 1,
    }

    public static bool guiding = false;
    public static int guideMaskNum = 0;

    //处理当前引导
    private static UIGuideData _currentGuide;
    public static UIGuideData currentGuide
    {
        set
        {
            // value.name is read, so this property must not be assigned null.
            SDKManager.LogEvent(value.name);
            _currentGuide = value;
        }
        get
        {
            return _currentGuide;
        }
    }

    #region unity method

    void Awake()
    {
        UIGuideDataHandler.Init();
    }
    #endregion

    #region 引导状态相关

    public static void SetGuideMaskNum(int i)
    {
        guideMaskNum = i;
        UIGuideDataHandler.BindMask(guideMaskNum);

        // A zero mask, meaning no progress at all, turns the battle guide on.
        if(guideMaskNum == 0)
        {
            SysEnv.battleGuide = true;
        }
        else
        {
            SysEnv.battleGuide = false;
        }
    }

    public static void SetGuideComplete(Type type, int idx)
    {
        switch (type)
        {
            case Type.sequence:
                // Keeps bits 8 and up and puts idx into the low byte: mask 0x0503 with idx 4 gives
                // 0x0504.
                guideMaskNum = (guideMaskNum >> 8 << 8) | idx;
                break;
            case Type.trigger:
                // Example: trigger 2 sets bit 10, which is 0x400.
                guideMaskNum |= 1 << (8 + idx);
                SysEnv.canStartTrigeGuide = false;
                break;
        }

        UIGuideDataHandler.BindMask(guideMaskNum);

        Message.PlayerGuideReq proto = new Message.PlayerGuideReq();
        proto.guide = guideMaskNum;
        Common.SendNewProto(proto, true, false, 254);
    }

    public static void SetTriggleUndo(int idx)
    {
        // Clears that trigger's bit so BindMask no longer lists it as finished and it can run
        // again.
        guideMaskNum &= ~(1 << (8 + idx));

        UIGuideDataHandler.BindMask(guideMaskNum);

        Message.PlayerGuideReq proto = new Message.PlayerGuideReq();
        proto.guide = guideMaskNum;
        Common.SendNewProto(proto, true, false, 254);
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
        if (Common.loading)
        {
            return;
        }
        
        if (Common.IsBattleStarted())
        {
            return;
        }

        // Waits 0.2 s after ALoader.loaderFinishTime before any guide is updated.
        if (Time.time - ALoader.loaderFinishTime > 0.2f)
        {
            guiding = false;

            if (currentGuide != null)
            {
                // True keeps this guide current and skips the search for this frame.
                if (currentGuide.Update())
                {
                    return;
                }
            }

            UIGuideData sqc = UIGuideDataHandler.GetCurrentSequenceGuide();
            if (sqc != null)
            {
                if (sqc.Update())
                {
                    currentGuide = sqc;
                }
            }
            else
            {
                // The first unfinished trigger guide whose Update returns true becomes current.
                for (int i = 0; i < UIGuideDataHandler.triggerDatas.datas.Count; i++)
                {
                    sqc = UIGuideDataHandler.triggerDatas.datas[i];

                    if (sqc != null)
                    {
                        if (UIGuideDataHandler.finishedTriggerGuide.Contains((int)sqc.id))
                        {
                            continue;
                        }

                        if (sqc.Update())
                        {
                            currentGuide = sqc;
                            break;
                        }
                    }
                }
            }
        }
    }
}
