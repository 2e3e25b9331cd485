/*
 * Draws one crew-skill slot. SetSkill fills the icon, training marker, progress bar and level
 * badge from the skill table row and from CrewSkillManager's state, while OnSelected and
 * OnTraining toggle the highlight and training markers through alpha.
 */
using UnityEngine;

public class UICrewSkillItem : MonoBehaviour
{
    public UISprite icon;
    public UISprite level;
    public UIProgressBar progress;
    public UISprite selected;
    public UISprite learned;
    public UISprite training;
    
    public Table.PilotSkill data;
    
    public void SetSkill(Table.PilotSkill data)
    {
        gameObject.name = data.ID.ToString();
        icon.spriteName = CrewSkillManager.GetSkillIconName(data.ID);
        // Each SetSkill call clears the highlight; the owner re-applies it through OnSelected.
        selected.alpha = 0;

        this.data = data;
        gameObject.name = data.ID.ToString();

        if (CrewSkillManager.IsTraining((byte)data.ID))
        {
            training.alpha = 1;
        }
        else
        {
            training.alpha = 0;
        }

        // A skill that is absent from CrewSkillManager.skills shows neither progress nor level.
        if (CrewSkillManager.skills.ContainsKey((byte)data.ID))
        {
            progress.alpha = 1;
            level.alpha = 1;
            CrewSkill skill = CrewSkillManager.skills[(byte)data.ID];
            progress.value = skill.learnPercent;
            if (skill.lv > 0)
            {
                // Level 3 shows the sprite "lv3"; level 0 hides the badge instead.
                level.spriteName = string.Format("lv{0}", skill.lv);
            }
            else
            {
                level.alpha = 0;
            }

            if (skill.learned)
            {
                learned.alpha = 1;
            }
            else
            {
                learned.alpha = 0;
                // An unlearned skill with zero progress hides its bar, so no empty bar is drawn.
                if (progress.value == 0)
                {
                    progress.alpha = 0;
                }
            }
        }
        else
        {
            this.progress.alpha = 0;
            level.alpha = 0;
        }
    }

    public void OnSelected(bool b)
    {
        if (b)
        {
            selected.alpha = 1;
        }
        else
        {
            selected.alpha = 0;
        }
    }

    public void OnTraining(bool b)
    {
        if (b)
        {
            training.alpha = 1;
        }
        else
        {
            training.alpha = 0;
        }
    }
}
