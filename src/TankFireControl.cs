/*
 * Turns the gun dummy's forward vector into a randomly deflected firing direction of length 100.
 * The width of the deflection cone comes from the tank's accuracy attribute.
 */
using UnityEngine;

public class TankFireControl
{
    //计算开火
    public static Vector3 GetFireDir(TankBase tb)
    {
        Vector3 fireDir = tb.GetDummy("d_paoguan").transform.forward;
        // Player shots follow the live aim circle. TurrentAccuracy.instance must exist before the
        // player fires, and an aimPercent above 1 from a bloomed circle widens the cone.
        if (tb.isPlayer)    //修正
        {
            float currentaimpercent = TurrentAccuracy.instance.aimPercent;
            CrewSkillManager.ProcessSkill(tb, 1, ref currentaimpercent);
            float TANK_PRO_OneHundredAccuracy = tb.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_OneHundredAccuracy) * currentaimpercent;
            // About 20 percent of shots get 0.3 of the spread, 30 percent get 0.5, and the rest
            // keep the full spread.
            float ratio = Random.Range(0f, 1f);
            if (ratio < 0.2f)
            {
                TANK_PRO_OneHundredAccuracy *= 0.3f;
            }
            else if (ratio < 0.5f)
            {
                TANK_PRO_OneHundredAccuracy *= 0.5f;
            }
            else
            {
                TANK_PRO_OneHundredAccuracy *= 1f;
            }
            // 57.29578 converts radians to degrees. For example, accuracy 10 gives atan(0.1),
            // about 5.7 degrees. A random direction scaled by this angle then becomes the Euler
            // rotation.
            float angle = 57.29578f * Mathf.Atan(TANK_PRO_OneHundredAccuracy / 100f);
            float x = Random.Range(-1f, 1f);
            float y = Random.Range(-1f, 1f);
            float z = Random.Range(-1f, 1f);
            Vector3 vector31 = new Vector3(x, y, z);
            fireDir = (Quaternion.Euler(vector31.normalized * angle) * fireDir) * 100f;
        }
        else
        {
            float factor = 1f;
            // Non-player spread is 2 to 4 times the accuracy while accelerating and 1 to 2 times
            // otherwise, and each Euler axis is drawn within plus or minus that angle.
            if (tb.motor.currentAccel > 0f)
            {
                factor = Random.Range(2f, 4f);
            }
            else
            {
                factor = Random.Range(1f, 2f);
            }
            float attrValue = factor * tb.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_OneHundredAccuracy);
            float radius = 57.29578f * Mathf.Atan((attrValue) / 100f);
            float randomX = Random.Range(-radius, radius);
            float randomY = Random.Range(-radius, radius);
            float randomZ = Random.Range(-radius, radius);
            fireDir = (Quaternion.Euler(new Vector3(randomX, randomY, randomZ)) * fireDir) * 100f;
        }
        return fireDir;
    }
}
