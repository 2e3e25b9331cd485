/*
 * Handles a tank's radio part. Init finds the TankBase on the parent's transform and parses its
 * group number. SetRaios stores a list of player IDs, and UpdateShareLight rebuilds the tank
 * view's shared light list from the light lists of each listed player whose tank is alive. Init
 * must run before UpdateShareLight so that tank is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankPart_Radio : APart
{
    private int group;
    private float nextUpdate;
    private TankBase tank;
    private List<int> radios;

    public TankPart_Radio(Transform t, IPart parent)
        : base(t, parent)
    {
        base.SetType(TankPartEnum.radio); 
    }

    public override void OnDestroy()
    {
    }

    public void SetRaios(List<int> ids)
    {
        radios = ids;
    }

    public void UpdateShareLight()
    {
        // The list is emptied first so that each call rebuilds it from the current state of the
        // listed players.
        if (tank.view.sharedLightList.Count > 0)
        {
            tank.view.sharedLightList.Clear();
        }
        if (radios != null)
        {
            for (int i = 0; i < radios.Count; i++)
            {
                // IDs are cast to uint, and every ID must resolve to a player because the result
                // is used without a null check.
                BattlePlayer player = BattlePlayerManager.GetPlayer((uint)radios[i]);
                if (player.playerTank.IsAlive())
                {
                    for (int j = 0; j < player.playerTank.view.lightList.Count; j++)
                    {
                        BattlePlayer playerAdd = player.playerTank.view.lightList[j];
                        tank.view.UpdateShareList(playerAdd);
                    }
                }
            }
        }
    }

    public override void Update()
    {
    }

    public override void UpdateParameters()
    {
    }

    public override void Init()
    {
        if (this.parent != null)
        {
            tank = this.parent.GetTransform().gameObject.GetComponent<TankBase>();
        }
        // Needs a parent carrying a TankBase, and GetGroup must return an integer string, or
        // int.Parse throws.
        group = int.Parse(tank.GetGroup());
    }
}
