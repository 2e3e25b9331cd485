/*
 * Holds the references for one battle item slot; Awake stops its alpha tween so it stays idle
 * until something enables it.
 */
using UnityEngine;
using DortaLix;
using Message;

public class UIMainBattleItemView : MonoBehaviour
{

    public UISprite icon;
    public UILabel num;
    public UISprite select;
    public UISprite cd;
    public UILabel cdLabel;
    public int id;
    public Table.BattleItem item;
    public TweenAlpha tc;

    void Awake()
    {
        if (tc != null)
            tc.enabled = false;
    }
}
