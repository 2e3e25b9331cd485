/*
 * Sorts a raycast hit on a tank into a numbered zone and holds the entry points for attack range
 * and damage. GetHitArea picks a front, side or back zone from where the hit lies relative to the
 * struck collider, then shifts the result by which part was hit.
 */
using UnityEngine;

//分类保存attacker的命中结果
public class NormalAttackResult
{
    public TankBase target;     //哪个坦克，self是自己的普攻
    public int val;            //普通攻击伤害值
    public bool miss;
    public NormalAttackResult()
    {
        miss = false;
    }

}
public class TankNormalAttack
{
    #region 坦克伤害计算
    /// <summary>
    /// Returns 0 for every input; the argument is not read.
    /// </summary>
    public static int GetTankAOERange(IAttackObject o)
    {
        int aoe = 0;
        return aoe;
    }


    public static int GetHitArea(RaycastHit hit)
    {
        bool lvdai = false;
        bool paota = false;

        bool cheshen = false;
        
        switch (hit.collider.gameObject.name)
        {
            case "lvdai":
                lvdai = true;
                break;
            case "cheshen":
                cheshen = true;
                break;
            case "paota":
                paota = true;
                break;
        }

        int hitIndex = (int)HitArea.TOP_FRONT; ;
        Vector3 localPoint = Vector3.zero;
        Vector3 worldHitPoint = hit.point;
        Transform parent = hit.collider.transform;
        localPoint = hit.collider.transform.InverseTransformPoint(worldHitPoint);
        //在车体前方
        Vector3 dir = worldHitPoint - parent.position;
        dir.y = parent.forward.y;
        float a = 0;
        // Positive local z means the hit lies in front of the collider's origin. A hit 30° off
        // forward gives TOP_FRONT and one at 60° gives TOP_FACE. Exactly 45° still counts as
        // TOP_FRONT in front, but behind the test is strict, so 45° there gives TOP_FACE.
        if (localPoint.z > 0)
        {
            a = Vector3.Angle(parent.forward, dir);
            if (a <= 45)
            {
                hitIndex = (int)HitArea.TOP_FRONT;
            }
            else if (localPoint.x < 0)
            {
                hitIndex = (int)HitArea.TOP_FACE;
            }
            else
            {
                hitIndex = (int)HitArea.TOP_FACE;
            }
        }
        //在车体后方
        else
        {
            a = Vector3.Angle(-parent.forward, dir);
            if (a < 45)
            {
                hitIndex = (int)HitArea.TOP_BACK;
            }
            else if (localPoint.x < 0)
            {
                hitIndex = (int)HitArea.TOP_FACE;
            }
            else
            {
                hitIndex = (int)HitArea.TOP_FACE;
            }
        }
        // A collider named "cheshen" shifts the index by 3 and "lvdai" by 6; "paota" and any other
        // name keep the base value.
        if (cheshen)
        {
            hitIndex += 3;
        }
        if (lvdai)
        {
            hitIndex += 6;
        }
        return hitIndex;
    }

    //计算攻击者的普通攻击命中值
    public static int CaculateDamage(IAttackObject attacker, TankHitInfo info)
    {
        // Returns 0 without reading attacker or info.
        return 0;
    }
    #endregion
}
