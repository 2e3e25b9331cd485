/*
 * Runs the speed-up dialog for one crew skill, which is chosen through the static skillID before
 * the object wakes. Awake registers for skill updates and quick-train responses and loads the
 * player's elite points, then runs Init, BindButton and a default selection of the first option,
 * in that order. BindButton writes each option's cost and gain into its labels, and
 * OnSelectSpeedup and OnClickConfirmSpeedup parse those texts back, so the labels carry the
 * numbers between steps. The quick-train response subtracts the spent points and rebuilds the
 * options.
 */
using Message;
using UnityEngine;

public class UICrewSkillSpeedup : MonoBehaviour, GameEventHandle
{
    public static byte skillID;
    public GameObject btnSpeedup;
    public UISprite skillIcon;
    public UILabel skillName;
    public UISprite skillLV;
    public UISprite progress;
    public UISprite upProgress;
    public UILabel require;
    public UILabel upValue;
    public UILabel allEliteExp;
    public UILabel costEliteExp;
    public UIGrid costGrid;
    public UIGrid grid;
    private int eliteExp = 0; // 所有的精英点
    /// <summary>
    /// Holds the training total previewed for the selected option: current skill experience plus
    /// the option's gain, which Refresh turns into the upgrade bar fill.
    /// </summary>
    private int crewExp = 0;					// 实际的训练度
    private Table.PilotSkill skillData;
    private CrewSkill crewSkill;
    protected GameObject currentSelected;

    void OnEnable()
    {
        if (Camera.main != null)
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
    }

    void OnDisable()
    {
        if (Camera.main != null)
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
    }

    void OnDestroy()
    {
        // Undoes both registrations made in Awake.
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.CrewSkillUpdate, OnGameEvent);
        Proto.delegate_PilotSkillQuickTrainReqRsp -= OnQuickTrain;
    }

    public void OnGameEvent(GameEventType ev, object[] args)
    {
        Refresh();
    }

    private void OnQuickTrain(PilotSkillQuickTrainReqRsp p)
    {
        // The response's exp is taken from the local pool, then the option labels are recomputed
        // from the smaller pool and the first option is selected again.
        eliteExp -= p.exp;
        allEliteExp.text = eliteExp.ToString();
        BindButton();
        OnSelectSpeedup(grid.transform.GetChild(0).gameObject);
    }

    private void Awake()
    {
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.CrewSkillUpdate, OnGameEvent);
        Proto.delegate_PilotSkillQuickTrainReqRsp += OnQuickTrain;

        eliteExp = DataWrapper.Player.instance.GetAllEliteExp();

        Init();
        BindButton();
        OnSelectSpeedup(grid.transform.GetChild(0).gameObject);
    }

    private void Refresh()
    {
        int needLevelExp = crewSkill.GetLVExp();
        progress.fillAmount = crewSkill.learnPercent;
        // With a crewExp of 600 and a level requirement of 1000, the upgrade bar fills to 0.6.
        upProgress.fillAmount = (float)crewExp / needLevelExp;
        require.text = string.Format("{0}/{1}", crewSkill.GetCurrentExp(), needLevelExp);
        skillLV.spriteName = "lv" + crewSkill.lv;
    }

    private void Init()
    {
        allEliteExp.text = eliteExp.ToString();
        skillData = Table.PilotSkill.Get(skillID);
        skillName.text = skillData.Name;
        skillIcon.spriteName = string.Format("{0:D4}", skillData.ID);
        // skillID must name a skill present in CrewSkillManager.skills, or this dictionary lookup
        // throws.
        crewSkill = CrewSkillManager.skills[skillID];
        crewExp = crewSkill.GetCurrentExp();
        upProgress.fillAmount = 0;
        Refresh();
    }

    private void BindButton()
    {
        UIEventListener.Get(btnSpeedup).onClick = OnClickConfirmSpeedup;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            GameObject go = grid.transform.GetChild(i).gameObject;
            // The children are named "0", "1" and "2" so that the selection and confirm handlers
            // can tell the options apart by name.
            go.name = i.ToString();
            UIEventListener.Get(go).onClick = OnSelectSpeedup;
            UIObjectMap objMap = go.GetComponent<UIObjectMap>();
            UILabel crewUI = objMap.Get("crewExp").GetComponent<UILabel>();
            UILabel eliteUI = objMap.Get("eliteExp").GetComponent<UILabel>();
            int clearExp = eliteExp; // 每次计算按键上的灰色值时，都需要从eliteExp开始
            int money = 0;
            bool over = false;
            // When current experience plus the whole pool would pass the experience for level 7,
            // spending is capped at the remainder: current 900, level-7 requirement 1000 and pool
            // 500 give a clearExp of 100. A negative remainder becomes 0.
            if ((crewSkill.GetCurrentExp() + eliteExp) > (crewSkill.GetLVExp(7)))
            {
                clearExp = (crewSkill.GetLVExp(7) - crewSkill.GetCurrentExp());
                if (clearExp < 0)
                {
                    clearExp = 0;
                }
                over = true;
            }
            switch (i)
            {
                case 0:
                    eliteUI.text = clearExp.ToString();
                    crewUI.text = eliteUI.text;
                    break;
                case 1:
                    if (over)
                    {
                        // Each elite point bought with coin yields two training, so the capped
                        // remainder is halved and rounded up: 100 becomes 50. The price is ten
                        // coin per converted point.
                        clearExp = (int)Mathf.CeilToInt(clearExp / 2f);
                    }
                    UILabel moneyUI = objMap.Get("money").GetComponent<UILabel>();
                    int coinExp = CrewSkillManager.GetEliteExpByCoin(clearExp);
                    money = coinExp * 10;
                    crewUI.text = (coinExp * 2).ToString();
                    moneyUI.text = money.ToString();
                    eliteUI.text = coinExp.ToString();
                    break;
                case 2:
                    if (over)
                    {
                        // With gold, each point yields three training, so 100 becomes 34.
                        clearExp = (int)Mathf.CeilToInt(clearExp / 3f);
                    }
                    moneyUI = objMap.Get("money").GetComponent<UILabel>();
                    int goldExp = CrewSkillManager.GetEliteExpByGold(clearExp);
                    // When fewer points can be converted than were wanted, the price shown is the
                    // player's whole gold balance. Otherwise it is one gold per 100 points,
                    // rounded up, so 250 costs 3.
                    if (goldExp < clearExp)
                    {
                        money = (int)DataWrapper.Player.instance.goldNew;
                    }
                    else
                    {
                        money = (int)Mathf.CeilToInt(clearExp / 100f);
                    }

                    crewUI.text = (goldExp * 3).ToString();
                    moneyUI.text = money.ToString();
                    eliteUI.text = goldExp.ToString();
                    break;
                default:
                    break;

            }
        }
    }

    private void OnSelectSpeedup(GameObject go)
    {
        UIObjectMap currObjMap = null;
        if (currentSelected != null)
        {
            currObjMap = currentSelected.GetComponent<UIObjectMap>();
            currObjMap.Get("selected").GetComponent<UISprite>().alpha = 0;
        }

        currentSelected = go;
        int index = int.Parse(go.name);
        crewExp = crewSkill.GetCurrentExp();
        currObjMap = go.GetComponent<UIObjectMap>();
        currObjMap.Get("selected").GetComponent<UISprite>().alpha = 1;
        // The option's elite points are parsed back from the label that BindButton wrote.
        int elitePoint = int.Parse(currObjMap.Get("eliteExp").GetComponent<UILabel>().text);
        switch (index)
        {
            case 0:
                crewExp += elitePoint;
                // Option 0 spends elite points only, so the money row is hidden. Options 1 and 2
                // show that row, with the price and currency icon copied from the chosen option.
                costGrid.transform.GetChild(1).gameObject.SetActive(false);
                break;
            case 1:
                crewExp += (elitePoint * 2);
                costGrid.transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                crewExp += (elitePoint * 3);
                costGrid.transform.GetChild(1).gameObject.SetActive(true);
                break;
            default:
                break;
        }

        upValue.text = currObjMap.Get("crewExp").GetComponent<UILabel>().text;
        costGrid.transform.GetChild(0).GetComponent<UILabel>().text = elitePoint.ToString();
        if (index == 1 || index == 2)
        {
            Transform tran = costGrid.transform.GetChild(1).transform;
            tran.GetComponent<UILabel>().text = currObjMap.Get("money").GetComponent<UILabel>().text;
            tran.GetChild(0).GetComponent<UISprite>().spriteName = currObjMap.Get("money").transform.GetChild(0).GetComponent<UISprite>().spriteName;
        }

        costGrid.Reposition();
        Refresh();
    }

    private void OnClickConfirmSpeedup(GameObject go)
    {
        UIObjectMap currObjMap;
        if (currentSelected != null)
        {
            // A skill at full level gets a tip, and no request is sent.
            if (crewSkill.TopLevel())
            {
                UIMessageBox.ShowTip(Common.Localized("当前技能已满级"));
                return;
            }

            currObjMap = currentSelected.GetComponent<UIObjectMap>();
            // This local hides the eliteExp field and holds the selected option's point count;
            // with zero points nothing is sent.
            int eliteExp = int.Parse(currObjMap.Get("eliteExp").GetComponent<UILabel>().text);
            if (eliteExp > 0)
            {
                if (currentSelected.name == "1")
                {
                    uint coin = uint.Parse(currObjMap.Get("money").GetComponent<UILabel>().text);
                    // The coin and gold options wait for the player's confirmation before sending.
                    // The mode passed is 2 for coin, 1 for gold and 0 for plain elite points.
                    UIAlert.UseCoin(coin, (() =>
                    {
                        CrewSkillManager.SendQuickTrainReq((byte)skillData.ID, 2, eliteExp);
                    }), null);
                }
                else if (currentSelected.name == "2")
                {
                    uint gold = uint.Parse(currObjMap.Get("money").GetComponent<UILabel>().text);
                    UIAlert.UseGold(gold, (() =>
                    {
                        CrewSkillManager.SendQuickTrainReq((byte)skillData.ID, 1, eliteExp);
                    }), null);
                }
                else
                {
                    CrewSkillManager.SendQuickTrainReq((byte)skillData.ID, 0, eliteExp);
                }
            }
        }
    }
}
