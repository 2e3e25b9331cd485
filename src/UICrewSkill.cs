/*
 * Crew skill screen with one grid each for light, medium and heavy tank skills. Awake fills the
 * grids and clears the locked overlay for each drive type where some crew has reached full
 * proficiency. It then selects the skill now training for the current tank's type and starts
 * listening for skill changes. Selecting an item shows its levels and costs and sets the button to
 * train or speed up. Training clears the old item's mark and sends a change request, and the
 * change event marks the new item once the server confirms. The camera blur is on only while the
 * screen is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DortaLix;

public class UICrewSkill : MonoBehaviour, GameEventHandle
{
    public GameObject btnTrain;

    public UIGrid ltSkillGrid = null;
    public UIGrid mtSkillGrid = null;
    public UIGrid htSkillGrid = null;

    public UIGrid skillLVGrid = null;

    public UISprite skillProgress = null;
    public UISprite skillLV = null;
    public UISprite skillIcon = null;

    public UILabel skillName = null;
    public UILabel skillDesc = null;
    public UILabel skillTip = null;
    public UILabel learned = null;

    public GameObject itemPrefab = null;
    protected UICrewSkillItem currentSelectedSkill = null;

    protected bool canTrainLight = false;
    protected bool canTrainMid = false;
    protected bool canTrainHeavy = false;


    void OnEnable()
    {
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
    }
    void OnDisable()
    {
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
    }

    /// <summary>
    /// Flags are only ever set, never cleared, and decide which grids lose their cannot overlay; a
    /// type qualifies once any of its crews has full proficiency.
    /// </summary>
    void ProcessTankType()
    {
        foreach (var kp in CrewManager.crews)
        {
            var crew = kp.Value;
            if (crew.GetProficencyPercent() == 1)
            {
                var t = Table.Tank.Get((uint)kp.Key);
                switch (t.Type)
                {
                    case (int) DriveType.LD_T:
                        canTrainLight = true;
                        break;
                    case (int) DriveType.MD_T:
                        canTrainMid = true;
                        break;
                    case (int) DriveType.HD_T:
                        canTrainHeavy = true;
                        break;
                }
            }
        }
        if (canTrainLight)
        {
            ltSkillGrid.transform.parent.FindChild("cannot").gameObject.SetActive(false);
        }
        if (canTrainMid)
        {
            mtSkillGrid.transform.parent.FindChild("cannot").gameObject.SetActive(false);
        }
        if (canTrainHeavy)
        {
            htSkillGrid.transform.parent.FindChild("cannot").gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        BindSkills();
        ProcessTankType();

        //选中当前训练的兵种技能
        var player = DataWrapper.Player.instance.currentSelectedTank;
        UIGrid grid = null;
        int skillID = 0;
        // The current tank's drive type chooses the grid and the training slot to preselect.
        switch (player.data.Type)
        {
            case (int)DriveType.LD_T:
                grid = ltSkillGrid;
                skillID = DataWrapper.Player.instance.baseInfo.lightSkill;
                break;
            case (int)DriveType.MD_T:
                grid = mtSkillGrid;
                skillID = DataWrapper.Player.instance.baseInfo.middleSkill;
                break;
            case (int)DriveType.HD_T:
                grid = htSkillGrid;
                skillID = DataWrapper.Player.instance.baseInfo.heavySkill;
                break;
        }

        // Fallback when no child matches, for instance when the slot holds 0.
        GameObject sth = ltSkillGrid.GetChild(0).gameObject;

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Matches child names against the id text, so the items must be named by skill ID.
            if (grid.transform.GetChild(i).name == skillID.ToString())
            {
                sth = grid.transform.GetChild(i).gameObject;
                break;
            }
        }
        OnSelectSkill(sth);

        // Registered after the first selection, so OnGameEvent always has a selected item.
        Singleton<EventManager>.Instance.Reg(GameEventType.CrewSkillChange, OnGameEvent);  
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.CrewSkillChange, OnGameEvent);  
    }


    void BindSkills()
    {
        BindSkill(1);
        BindSkill(2);
        BindSkill(3);
    }

    /// <summary>
    /// Types 1, 2 and 3 map to the light, medium and heavy lists and grids; SmartGrid sizes the
    /// grid to the list before the items are filled by index.
    /// </summary>
    private void BindSkill(int type)
    {
        List<Table.PilotSkill> skills = null;
        UIGrid grid = null;
        switch (type)
        {
            case 1:
                skills = CrewSkillManager.ltSkills;
                grid = ltSkillGrid;
                break;
            case 2:
                skills = CrewSkillManager.mtSkills;
                grid = mtSkillGrid;
                break;
            case 3:
                skills = CrewSkillManager.htSkills;
                grid = htSkillGrid;
                break;
        }

        Common.SmartGrid(grid, skills.Count, itemPrefab);


        for(int i = 0; i < skills.Count; i++)
        {
            var temp = grid.GetChild(i).transform.gameObject;
            temp.GetComponent<UICrewSkillItem>().SetSkill(skills[i]);
            UIEventListener.Get(temp).onClick = OnSelectSkill;
        }

        // The template object is hidden once the grid is filled.
        itemPrefab.SetActive(false);
    }

    void OnSelectSkill(GameObject go)
    {
        if (currentSelectedSkill != null)
        {
            currentSelectedSkill.OnSelected(false);
        }

        currentSelectedSkill = go.GetComponent<UICrewSkillItem>();
        currentSelectedSkill.OnSelected(true);
        ShowSkill();

        //设置按钮状态
        int trainingID = CrewSkillManager.GetTrainingSkill(currentSelectedSkill.data.Type);
        // A selected skill that is already training gets the speed-up action; any other skill gets
        // the train action.
        if (currentSelectedSkill.data.ID != trainingID)
        {
            btnTrain.transform.GetChild(0).GetComponent<UILabel>().text = Common.Localized("训练");
            UIEventListener.Get(btnTrain).onClick = OnClickTrain;
        }
        else
        {
            btnTrain.transform.GetChild(0).GetComponent<UILabel>().text = Common.Localized("加速");
            UIEventListener.Get(btnTrain).onClick = OnClickSpeedup;
        }
    }

    void OnClickTrain(GameObject go)
    {
        if (currentSelectedSkill != null)
        {
            UIGrid grid = null;
            byte skillID = 0;
            switch (currentSelectedSkill.data.Type)
            {
                case 1:
                    grid = ltSkillGrid;
                    skillID = DataWrapper.Player.instance.baseInfo.lightSkill;
                    break;
                case 2:
                    grid = mtSkillGrid;
                    skillID = DataWrapper.Player.instance.baseInfo.middleSkill;
                    break;
                case 3:
                    grid = htSkillGrid;
                    skillID = DataWrapper.Player.instance.baseInfo.heavySkill;
                    break;
            }
            //停止上一个训练的
            if (skillID != 0)
            {
                // Reached only when the slot holds a nonzero id; the item with that id loses its
                // training mark here.
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    var trainingSkill = grid.transform.GetChild(i).GetComponent<UICrewSkillItem>();
                    if (trainingSkill.data.ID == skillID)
                    {
                        trainingSkill.OnTraining(false);
                    }
                }
            }


            // The new item is marked only when the CrewSkillChange event arrives.
            CrewSkillManager.SendTrainSkillReq((byte)currentSelectedSkill.data.ID);
        }
    }

    void OnClickSpeedup(GameObject go)
    {
        if (currentSelectedSkill != null)
        {
            // The speed-up screen reads the skill from this static field, so the field is set
            // before the scenario loads.
            UICrewSkillSpeedup.skillID = (byte)currentSelectedSkill.data.ID;
            SystemLoader.LoadScenerio(EScenario.crewSkillSpeedup);
        }
    }

    void ShowSkill()
    {
        // Tint for every level row other than the one being trained.
        var shadow = new Color(172f / 255, 221f / 255, 1);

        Table.PilotSkill skill = Table.PilotSkill.Get(currentSelectedSkill.data.ID);
        List<uint> effects = skill.GetEffects();

        skillName.text = skill.Name;
        skillTip.text = skill.Tips;
        skillIcon.spriteName = currentSelectedSkill.icon.spriteName;
        skillLV.spriteName = currentSelectedSkill.level.spriteName;
        skillLV.alpha = currentSelectedSkill.level.alpha;
        skillProgress.GetComponent<UIProgressBar>().value = currentSelectedSkill.progress.value;
        // The percent text reads back the sprite fill after the bar value is set.
        skillProgress.transform.FindChild("Percent").GetComponent<UILabel>().text = string.Format("{0:F0}%", skillProgress.fillAmount * 100);

        // Indexing throws if the id has no entry; CrewSkillManager.Init seeds one for each table
        // skill.
        CrewSkill skillData = CrewSkillManager.skills[(byte)skill.ID];
        bool currentLearned = skillData.learned;
        if (currentLearned)
        {
            // A trainingLV of -1 means the skill is at its top level.
            if (skillData.trainingLV == -1)
            {
                learned.text = string.Format(Common.Localized("当前等级{0}级,已达到满级"), skillData.lv);
            }
            else
            {
                learned.text = string.Format(Common.Localized("当前等级{0}级,正在训练{1}级"), skillData.lv, skillData.trainingLV);
            }
            
            // Effects are listed per level, so level 2 shows effects[1]; an unlearned skill shows
            // the level 1 value.
            skillDesc.text = skill.Effect.Replace("{0}", effects[skillData.lv - 1].ToString());
        }
        else
        {
            learned.text = Common.Localized("未学会");
            skillDesc.text = skill.Effect.Replace("{0}", effects[0].ToString());
        }

        // One row per level, which needs at least effects.Count children in skillLVGrid and as
        // many entries in skillLevelExp.
        for (int i = 0; i < effects.Count; i++)
        {
            UIObjectMap map = skillLVGrid.transform.GetChild(i).GetComponent<UIObjectMap>();
            UILabel level = map.Get("lv").GetComponent<UILabel>();
            level.text = Common.GetRomaNum((uint)(i + 1));
            UILabel effect = map.Get("effect").GetComponent<UILabel>();
            effect.text = effects[i].ToString() + "%";
            UILabel cost = map.Get("cost").GetComponent<UILabel>();
            cost.text = CrewSkillManager.skillLevelExp[i].ToString();

            if (currentLearned)
            {
                // The current level row gets the marker and the row of the level in training turns
                // white; with lv 2 and trainingLV 3, row 1 is marked and row 2 is white.
                if (i == skillData.lv - 1)
                {
                    map.Get("current").SetActive(true);
                }
                else
                {
                    map.Get("current").SetActive(false);
                }

                if (i == skillData.trainingLV - 1)
                {
                    level.color = Color.white;
                    effect.color = Color.white;
                    cost.color = Color.white;
                }
                else
                {
                    level.color = shadow;
                    effect.color = shadow;
                    cost.color = shadow;
                }
            }
            else
            {
                map.Get("current").SetActive(false);
                level.color = shadow;
                effect.color = shadow;
                cost.color = shadow;
            }           
        }
    }

    public void OnGameEvent(GameEventType ev, object[] args)
    {
        // args[0] is unboxed as byte, matching what OnSkillChange sends; events for other skills
        // are ignored.
        if (currentSelectedSkill.data.ID == (byte)args[0])
        {
            btnTrain.transform.GetChild(0).GetComponent<UILabel>().text = Common.Localized("加速");
            currentSelectedSkill.OnTraining(true);
            UIEventListener.Get(btnTrain).onClick = OnClickSpeedup;
        }       
    }
}
