/*
 * Holds one detail row's three labels and the jiantou object for other code to fill.
 */
using UnityEngine;

public class  TankEquipDetailItemView : MonoBehaviour
{
    public UILabel attr;
    public UILabel num;
    public UILabel numUpgrade;
    public GameObject jiantou;
}
