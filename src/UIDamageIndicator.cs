/*
 * Shows an on-screen marker for a hit on the player: who fired, the damage and the shell type. The
 * marker is rotated around the player's UI position to point at the attacker. SetAttacker fills
 * the labels and starts the Do coroutine. Do turns the marker through _Do every frame until the
 * object is disabled.
 */
using UnityEngine;
using System.Collections;

public class UIDamageIndicator: MonoBehaviour
{
    public UILabel lbTankName;
    public UILabel lbDamage; 
    public UILabel lbBullet;
    public UISprite sprite;
    public UISprite sprBk;
    public UISprite sprLine;
    TankBase attacker;

    void Start()
    {
    }

    public void SetAttacker(uint id, int damage, int hitType, byte bulletType)
    {
        // Types 1 to 4 set the shell label; any other value leaves the previous text.
        switch (bulletType)
        {
            case 1:
                lbBullet.text = "AP";
                break;
            case 2:
                lbBullet.text = "APCR";
                break;
            case 3:
                lbBullet.text = "HE";
                break;
            case 4:
                lbBullet.text = "HEAT";
                break;
            default:
                break;
        }
        damage = Mathf.Abs(damage);
        gameObject.SetActive(true);
        sprite.color = Color.red;
        lbDamage.color = Color.white;
        sprLine.color = Color.white;
        switch (hitType)//HitType : 0 = penetration, 1 = not penetration, 2 = just ricochet, 3=full immunity
        {
            // Hit types 1 and 3 grey the marker; every other type keeps the red and white set
            // above.
            case 1:
            case 3:
                lbDamage.color = Color.grey;
                sprite.color = Color.grey;
                sprLine.color = Color.gray;
                break;
        }
        attacker = LevelManagerBase.GetPlayerTank(id);
        lbDamage.text = damage.ToString();
        lbTankName.text = attacker.data.Name;
        //切换数字后会恢复可显示状态
        sprite.alpha = 0f;
        lbDamage.alpha = 0;
        lbTankName.alpha = 0;
        StartCoroutine(Do());
    }

    IEnumerator Do() 
    {
        // The first pass snaps straight to the attacker's angle; later frames ease toward it.
        _Do(false);
        yield return null;
        while(true) 
        {
            sprite.alpha = 0.3f;
            lbDamage.alpha = 1;
            lbTankName.alpha = 1;
            sprLine.alpha = 1;
            // While the player is dead, the marker stays hidden but the loop keeps running.
            if (TankPlayer.instance.IsAlive())
            {
                _Do(true);
            }
            else//死了就隐藏
            {
                sprite.alpha = 0f;
                lbDamage.alpha = 0;
                lbTankName.alpha = 0;
            }
            
            yield return null;
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void _Do(bool lerp)
    {
        //我的位置
        Vector3 my = UIAiming.playerUIPos;
        //对方的位置
        Vector3 offset = Vector3.zero;
        Vector3 pos = Common.TransformWorldToUIPos(attacker.GetDummy("d_hit").transform.position, offset);
        Vector3 them = Camera.main.transform.InverseTransformPoint(attacker.transform.position + offset);

        Vector3 d = pos - my;

        // p points from the player's UI position to the UI origin, the marker's zero direction,
        // and the sign of the cross product's z picks the side. With my at (0,-100) and the
        // attacker at (100,-100), d is (100,0) and p is (0,100), so z is 10000 and a is -90.
        Vector3 p = Vector3.zero - my;
        float angle = Vector3.Cross(d, p).z;
        float a = Vector2.Angle(p, d);
        a = (angle > 0f) ? -a : a;

        // An attacker behind the camera projects mirrored on screen, so the angle is turned half a
        // turn.
        if (them.z < 0)
        {
            a += 180;
        }
        
        Vector3 euler = transform.localEulerAngles;
        if (lerp)
        {
            // LerpAngle takes the shorter way round, closing about 12 × deltaTime of the gap each
            // frame.
            euler.z = Mathf.LerpAngle(euler.z, a, Time.deltaTime * 12);
        }
        else 
        {
            euler.z = a;
        }
        transform.localEulerAngles = euler;
        transform.position = my;
    }
}
