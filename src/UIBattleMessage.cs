/*
 * Shows one row of the battle feed in one of three layouts: plain text, text around an icon, or a
 * damage tip built from a player lookup and a hurt-tip table row. Every SetMessage overload ends
 * in BeginHide, which restarts a fade of length dura; when the fade finishes, the object is
 * deactivated. hurt_target and hurt_shootType identify the current damage tip, so the manager can
 * find it and add later hits to hurt_value.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBattleMessage : MonoBehaviour
{
    public float startTime;
    /// <summary>
    /// Fade length handed to the alpha tween in BeginHide; the manager copies its own dura here at
    /// startup.
    /// </summary>
    public float dura;

    [Header("简单的消息")]
    public UILabel simple_label; // 简单的消息

    [Header("带图片的消息")]
    public UILabel spriteLeftlabel;
    public UISprite sprite_icon;
    public UILabel spriteRightlabel;

    [Header("伤害提示")]
    public UILabel hurt_valueLabel;

    public UISprite hurt_typeSprite;
    public UILabel hurt_typeLabel;

    public UISprite hurt_tankSprite;
    public UILabel hurt_nameLabel;

    public UISprite hurt_colorSprite;
    public TweenScale hurt_scale;
    private TweenPosition hurt_position;
    private TweenAlpha hurt_alpha;

    public uint hurt_target;
    public byte hurt_shootType;
    /// <summary>
    /// Running damage total shown in hurt_valueLabel; it is replaced by a non-accumulating hit and
    /// cleared by Disable.
    /// </summary>
    private int hurt_value;

    void Awake()
    {
        // The alpha and position tweens are looked up on this same object; either may be absent
        // and is null-checked before use.
        hurt_alpha = gameObject.GetComponent<TweenAlpha>();
        hurt_position = gameObject.GetComponent<TweenPosition>();
        BeginHide();
    }

#region Public

    public bool isActive()
    {
        return gameObject.activeSelf;
    }

    public void SetMessage(string str,Color color)
    {
        simple_label.text = str;
        simple_label.color= color;
        BeginHide();
    }

    public void SetMessage(string leftStr, Color leftColor, string spriteName, Color spriteColor, string rightStr, Color rightColor)
    {
        spriteLeftlabel.text = leftStr;
        spriteLeftlabel.color = leftColor;
        sprite_icon.spriteName = spriteName;
        sprite_icon.color = spriteColor;
        spriteRightlabel.text = rightStr;
        spriteRightlabel.color = rightColor;
        BeginHide();
    }

    /// <summary>
    /// shootType values whose damage text gets an "X " prefix; any other type shows the bare
    /// number.
    /// </summary>
    List<byte> addXTypes = new List<byte>() { 
        1,
        4,
        6,
        7,
        9,
        13
    };

    public void SetMessage(uint target, int damage, byte shootType,bool isAccumulation)
    {
        BattlePlayer bp = LevelManagerBase.GetPlayer(target);
        Table.HurtTips hurtinfo = Table.HurtTips.Get(shootType);
        // If the player or the table row is missing, nothing is changed, so the row keeps its
        // previous content, visibility and timer.
        if(bp == null || hurtinfo==null)
            return;

        gameObject.SetActive(true);
        startTime = Time.time;
        hurt_target = target;
        hurt_shootType = shootType;
        // Example: a row showing 120 that gets an accumulating hit of 30 shows 150, while a
        // non-accumulating hit of 30 shows 30.
        hurt_value = isAccumulation ? damage + hurt_value : damage;
        if (addXTypes.Contains(shootType))
        {
            hurt_valueLabel.text = "X " + hurt_value;
        }
        else
        {
            hurt_valueLabel.text = hurt_value.ToString();
        }
        hurt_typeSprite.spriteName = hurtinfo.ICON;
        hurt_typeLabel.text = Common.Localized(hurtinfo.Tip);
        hurt_nameLabel.text = bp.playerTank.data.Name;

        // Tank types other than 1, 2 and 3 leave the previous sprite name in place.
        switch (bp.playerTank.data.Type)
        {

            case 1:
                hurt_tankSprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_LT); 
                break;
            case 2:
                hurt_tankSprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_MT); 
                break;
            case 3:
                hurt_tankSprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_HT); 
                break;
        }

        // A COLOR value outside 1 to 3 keeps default(Color), which is black with zero alpha.
        Color color = default(Color);

        switch (hurtinfo.COLOR)
        {
	        case  1:
                color = new Color32(0, 198, 0, 255); 
                break;
            case  2:
                color = new Color32(188, 188, 188, 255);
                break;
            case  3:
                color = new Color32(198, 0, 0, 255); 
                break;
        }

        // Color32 converts to Color by dividing by 255; the fixed alpha 0.7372549 equals 188/255,
        // while the label outlines keep the color's own alpha.
        hurt_colorSprite.color = new Color(color.r,color.g,color.b,0.7372549f);
        hurt_typeLabel.effectColor = color;
        hurt_nameLabel.effectColor = color;
        hurt_valueLabel.effectColor = color;

        // A new tip replays the position tween from its start; an accumulated hit instead pulses
        // the number, forward and then reversed by the finish handler.
        if (!isAccumulation)
        {
            if (hurt_position)
            {
                hurt_position.enabled = true;
                hurt_position.ResetToBeginning();
            }
        }
        else
        {
            if(hurt_scale)
            {
                hurt_valueLabel.transform.localScale = Vector3.one;
                hurt_scale.AddOnFinished(delegate
                {
                    hurt_scale.PlayReverse();
                });
                hurt_scale.enabled = true;
                hurt_scale.ResetToBeginning();
            }
        }

        BeginHide();
    }

    /// <summary>
    /// Also called from Awake. Without an alpha tween, the row is just activated and stays visible.
    /// </summary>
    public void BeginHide()
    {
        gameObject.SetActive(true);
        startTime = Time.time;
        if (hurt_alpha == null)
            return;

        hurt_alpha.AddOnFinished(delegate
        {
            gameObject.SetActive(false);
        });
        hurt_alpha.duration = dura;
        hurt_alpha.enabled = true;
        hurt_alpha.ResetToBeginning();
    }

    /// <summary>
    /// Called by the manager before it writes localPosition; an enabled position tween would
    /// otherwise keep moving the row away from its slot.
    /// </summary>
    public void StopTween()
    {
        if(hurt_position)
            hurt_position.enabled=false;
        if (hurt_scale)
        {
            hurt_scale.enabled = false;
            hurt_scale.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clears the identity and total, so later hits cannot accumulate onto this row; it does not
    /// hide the object.
    /// </summary>
    public void Disable()
    {
        hurt_target = 0;
        hurt_shootType = 0;

        startTime = 0;
        hurt_value = 0;

    }

    public void Update()
    {
    }

#endregion
}
