/// <summary>
/// Base for the tutorial steps: a plain object holding a step's end event, title, subtitle and
/// progress data. Start marks the step started, shows the title and registers OnEvent for the end
/// event; End records progress and unregisters. By default, an event equal to endEvent advances the
/// guide, and a None endEvent registers nothing. Overrides of Reg, UnReg and OnEvent need to call
/// the base to keep this behavior.
/// </summary>
public class BattleGuideStepBase
{
    public BattleGuideStepBase ()
    {
    }

    public BattleGuideStepBase(GameEventType ev, string title, string subTitle, int idx, float completePercent, bool completeNotify)
    {
        this.endEvent = ev;
        this.title = title;
        this.subTitle = subTitle;
        this.idx = idx;
        this.completePercent = completePercent;
        this.completeNotify = completeNotify;
    }

    public GameEventType endEvent;
    public string name;
    public string title;
    public string subTitle;
    public int idx;
    public float completePercent;   //大步骤的进度
    public bool completeNotify;  //通知大步骤完成
    public bool started;

    public virtual void OnUseBattleItem(int index)
    {

    }

	protected virtual void Reg()
    {
        if (endEvent != GameEventType.None)
        {
            DortaLix.EventManager.Instance.Reg(endEvent, OnEvent);
        }
    }

    public virtual void UnReg()
    {
        if (endEvent != GameEventType.None)
        {
            DortaLix.EventManager.Instance.UnReg(endEvent, OnEvent);
        }
    }

    protected virtual void OnEvent(GameEventType ev, object[] args)
    {
        if (ev == endEvent)
        {
            BattleGuide.RunNext();
        }
    }

    public virtual void Start()
    {
        started = true;
        UIBattleGuide.instance.SetTitle(title, subTitle);
        Reg();
    }

    public virtual void End()
    {
        UIBattleGuide.instance.SetProgress(idx, completePercent);
        UnReg();
    }

    public virtual void Update()
    {
    }
}
