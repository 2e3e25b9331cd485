/*
 * Shows one skill icon in a battle grid for showTime seconds after its last activation, then hides
 * it. Every show or hide repositions the parent UIGrid, and each activation restarts the alpha
 * tween and the timer. Awake needs a UIGrid on the parent and a TweenAlpha on the same object.
 */
using System;
using UnityEngine;

public class UIBattleSkillItem : MonoBehaviour {

    protected float time = 0;

    public UInt32 id = 0;

    public UISprite icon = null;
    public UILabel skillName = null;
    public float showTime = 1f;

    protected UIGrid grid;
    protected TweenAlpha tween;

    private void Awake()
    {
        grid = transform.parent.GetComponent<UIGrid>();
        tween = gameObject.GetComponent<TweenAlpha>();
    }

    public void SetSkill(UInt32 id)
    {
        this.id = id;

        var skill = Table.PilotSkill.Get(id);
        icon.spriteName = CrewSkillManager.GetSkillIconName(id);
        if (skillName != null)
        {
            skillName.text = skill.Name;
        }

        Activate();
    }

    public void Activate()
    {
        time = Time.time;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            grid.Reposition();
        }

        tween.ResetToBeginning();
        tween.PlayForward();
    }

    private void Update()
    {
        // Update only runs while the object is active, so hiding stops this check until Activate
        // runs again.
        if ((Time.time - time) > showTime)
        {
            gameObject.SetActive(false);
            grid.Reposition();
        }
    }
}
