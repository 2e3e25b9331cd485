/*
 * Shows a kill banner coloured by the killer's side: green for the local group and red for the
 * other. The widget stays fully visible for three seconds, then loses alpha by frame time, which
 * takes about a second.
 */
using UnityEngine;
using System.Collections;

public class UIBattleKillNotify : MonoBehaviour {

    UIWidget widget;

    public UILabel killer;
    public UILabel killed;

    void Awake()
    {
        widget = GetComponent<UIWidget>();
        widget.alpha = 0;
    }

    public void Show(BattlePlayer bp1, BattlePlayer bp2)
    {
        if (bp1.group == TankPlayer.instance.GetGroup())
        {
            killer.color = Color.green;
            killed.color = Color.red;
        }
        else
        {
            killed.color = Color.green;
            killer.color = Color.red;
        }

        killer.text = string.Format("{0} ({1})", bp1.playername, Table.Tank.Get(bp1.tankID).Name);
        killed.text = string.Format("{0} ({1})", bp2.playername, Table.Tank.Get(bp2.tankID).Name);
        // Stopping the running fade lets a new kill restart the three-second hold.
        StopAllCoroutines();
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        widget.alpha = 1;
        yield return new WaitForSeconds(3);
        while (widget.alpha>0)
        {
            yield return null;
            widget.alpha -= Time.deltaTime;
        }
        widget.alpha = 0;
    }
}
