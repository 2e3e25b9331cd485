using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One lobby tutorial, read with LitJson from Resources/Guide/GuideData (the sequence, run in id
/// order) or Guide/GuideData_Trigger (one-off guides), e.g.
/// {"datas":[{"id":2,"name":"guide_upgrade","scenario":"main","level":0,
///   "targets":["UIRoot/UIMain/btnUpgrade"],"hints":["点这里升级战车"]}]}.
/// It starts on a frame when the player is on the screen named scenario (an EScenario name; empty:
/// any screen), has at least level, and its first target is showing; a trigger guide also waits
/// for SysEnv.canStartTrigeGuide. Then it shows the guide mask over each target in turn (the
/// object path from the scene root), with that step's hint, and moves on when the target is
/// clicked. After the last target the guide is done and reported complete to the server.
/// </summary>
public class UIGuideData
{
    private const string MaskPath = "UI/Guide/UIGuideMask";

    public uint id;
    public string name = string.Empty;
    public string scenario = string.Empty;
    public int level;
    public List<string> targets = new List<string>();
    public List<string> hints = new List<string>();

    public bool done;

    private UIGuideManager.Type type;
    private int step = -1;
    private bool clicked;
    private GameObject target;
    private GameObject mask;

    public void Init(UIGuideManager.Type type)
    {
        this.type = type;
        done = false;
        step = -1;
        clicked = false;
    }

    /// <summary>
    /// Runs the guide for one frame. True while it runs (so no other guide starts), including the
    /// frame it starts on; false when it is done or cannot start yet.
    /// </summary>
    public bool Update()
    {
        if (done)
        {
            return false;
        }
        if (step < 0)
        {
            if (!CanStart())
            {
                return false;
            }
            step = 0;
            ShowStep();
        }
        else if (clicked)
        {
            clicked = false;
            ReleaseTarget();
            step++;
            if (step >= targets.Count)
            {
                Finish();
                return false;
            }
            ShowStep();
        }
        else if (target == null)
        {
            ShowStep();
        }
        UIGuideManager.guiding = true;
        return true;
    }

    /// <summary>
    /// Ends the guide at once (the GM command), without reporting it.
    /// </summary>
    public void Skip()
    {
        ReleaseTarget();
        HideMask();
        done = true;
    }

    private bool CanStart()
    {
        if (targets.Count == 0)
        {
            return false;
        }
        if (!string.IsNullOrEmpty(scenario) && SystemLoader.GetCurrentScenerio().ToString() != scenario)
        {
            return false;
        }
        if (level > 0 && (DataWrapper.Player.instance == null || DataWrapper.Player.instance.level < level))
        {
            return false;
        }
        if (type == UIGuideManager.Type.trigger && !SysEnv.canStartTrigeGuide)
        {
            return false;
        }
        return GameObject.Find(targets[0]) != null;
    }

    // Points the mask at the current step's target once that target is showing.
    private void ShowStep()
    {
        target = GameObject.Find(targets[step]);
        if (target == null)
        {
            return;
        }
        UIEventListener.Get(target).onClick += OnClickTarget;
        if (mask == null)
        {
            mask = Common.GenerateResource(MaskPath, ObjectState.State.Normal);
            Common.AddToUI(mask);
        }
        mask.SetActive(true);
        Transform highlight = mask.transform.FindChild("highlight");
        if (highlight != null)
        {
            highlight.position = target.transform.position;
        }
        Transform hint = mask.transform.FindChild("hint");
        UILabel label = hint != null ? hint.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = step < hints.Count ? Common.Localized(hints[step]) : string.Empty;
        }
    }

    private void OnClickTarget(GameObject go)
    {
        clicked = true;
    }

    private void ReleaseTarget()
    {
        if (target != null)
        {
            UIEventListener.Get(target).onClick -= OnClickTarget;
        }
        target = null;
    }

    private void HideMask()
    {
        if (mask != null)
        {
            Object.Destroy(mask);
        }
        mask = null;
    }

    private void Finish()
    {
        HideMask();
        done = true;
        UIGuideManager.SetGuideComplete(type, (int)id);
    }
}
