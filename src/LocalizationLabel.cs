/*
 * Switches a UILabel's text and layout by region. Awake caches the label and subscribes to the
 * region-change event, and OnDestroy unsubscribes. On Start and on each region change, SetRegion
 * finds the entry for the region and applies its text, together with either the entry's own font
 * size, overflow and size or the defaults that InitDefault recorded. SetRegionText and
 * GetRegionText write and read the per-region entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationLabel : MonoBehaviour {

    /// <summary>
    /// When false, Start and the region-change event leave the label alone. Direct SetRegion calls
    /// still apply.
    /// </summary>
    public bool EnableLocalization = true;

    public List<LocalizationTextData> datas = new List<LocalizationTextData>();

    public int currentRegion;

    /// <summary>
    /// fontSize, overFlow, width and height are the defaults captured by InitDefault and restored
    /// for entries that are not customed.
    /// </summary>
    public int fontSize;

    public UILabel.Overflow overFlow;

    public int width;

    public int height;

    protected UILabel label;

    void Awake()
    {
        label = this.gameObject.GetComponent<UILabel>();

        DortaLix.EventManager.Instance.Reg(GameEventType.GameSetting_ChangeRegion, OnEvent);

    }

    void OnDestroy()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.GameSetting_ChangeRegion, OnEvent);
    }

    private void OnEvent(GameEventType ev, object[] args)
    {

        if (EnableLocalization == false) return;

        switch (ev)
        {
            case GameEventType.GameSetting_ChangeRegion:
                this.SetRegion(SysEnv.region);
                break;
        }
    }

	// Use this for initialization
	void Start () {

        if (EnableLocalization == false) return;

        // The initial apply is skipped when label.Changed() returns true.
        if (this.label != null && label.Changed() == false)
        {
	        this.SetRegion(SysEnv.region);
        }
	}

    public void InitDefault()
    {
        if (this.label == null)
        {
            this.label = this.gameObject.GetComponent<UILabel>();
        }

        this.fontSize = this.label.fontSize;

        this.overFlow = label.overflowMethod;

        this.width = (int)label.localSize.x;

        this.height = (int)label.localSize.y;
    }

    public void SetRegion(int r)
    {
        this.currentRegion = r;

        if (this.label == null)
        {
            this.label = this.gameObject.GetComponent<UILabel>();
        }
        if (this.label == null)
        {
            Debug.LogError(gameObject);
        }

        // An empty list, a missing entry or empty text each return early, leaving the label's text
        // and layout as they were.
        if (this.datas == null || this.datas.Count == 0) return;
        LocalizationTextData data = this.GetRegion(r);

        if (data == null) return;

        if (string.IsNullOrEmpty(data.text)) return;

        if (data.customed)
        {
            label.fontSize = data.fontSize;

            label.overflowMethod = data.overFlow;

            // A customed entry with width 0 keeps the default dimensions but still applies its own
            // font size and overflow.
            if (data.width != 0)
            {
                label.SetDimensions(data.width, data.height);
            }
            else
            {
                label.SetDimensions(this.width, this.height);
            }
        }
        else
        {
            label.fontSize = this.fontSize;

            label.overflowMethod = this.overFlow;

            label.SetDimensions(this.width, this.height);
        }

        string text = data.text;

        // Text for region 1 is passed through ArabicFixer.Fix before it is shown.
        if (data.regionID == 1)
        {
            text = ArabicSupport.ArabicFixer.Fix(text);
        }

        label.text = text;
    }

    public UILabel GetLabel()
    {
        // Fetches the component again on every call and also updates the cached field.
        return label = this.gameObject.GetComponent<UILabel>();
    }

    public void SetRegionText(int r, string text)
    {
        // When the region has no entry, one is created and appended, so each region keeps a single
        // entry. Only the text is set, and new entries stay not customed.
        LocalizationTextData region = this.GetRegion(r);
        if (region == null)
        {
            region = new LocalizationTextData(r);
            datas.Add(region);
        }

        region.text = text;
    }

    public LocalizationTextData GetRegion(int r)
    {
        LocalizationTextData data = null;

        // Linear search that returns the first entry with a matching regionID, or null when none
        // matches.
        foreach (var d in datas)
        {
            if (d.regionID == r)
            {
                data = d;
                break;
            }
        }
        return data;
    }

    public string GetRegionText(int r)
    {
        LocalizationTextData data = this.GetRegion(r);
        if (data != null)
        {
            return data.text;
        }
        // A missing region yields an empty string rather than null.
        return string.Empty;
    }
}
