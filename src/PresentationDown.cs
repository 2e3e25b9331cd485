/*
 * Falling tree. A tank or bullet hit sets isDown and a rotation axis that lies flat, perpendicular
 * to the horizontal push direction. Each Update then tips the tree about that axis until
 * CurrentAngle, starting at 90, is used up.
 */
using UnityEngine;

//倒下的树
public class PresentationDown : PresentationBase
{
    public Vector3 axis;
    public float deltaAngle;

    public VoidFunc funcEnd;
    public VoidFunc funcUpdate;
    public bool isDown;
    private float time;
    private double AngleSpeed = 40.0099983215332;
    private double AccAngleSpeed = 0.10000000149011612;
    public double CurrentAngle = 90;
    public double Fps_11 = 1;

    public static float timeDown = 0.01f;  //树倒塌的速度 (根据模型调节)


    /// <summary>
    /// Overload taking the tank object directly, used by trigger-based subclasses. It also plays
    /// the fall sound at the tank.
    /// </summary>
    public void OnCollisionTank(GameObject tank)
    {
        isDown = true;
        //计算旋转轴
        Vector3 dir = transform.position - tank.transform.position;
        dir.y = 0;
        axis = Vector3.Cross(gameObject.transform.up, dir.normalized);
        time = timeDown;

        BattleSoundManager.PlayTreeFallDown(tank.transform);
    }

    public override void OnCollisionTank(Collision collision)
    {
        base.OnCollisionTank(collision);
        PlayEffect(collision);
        isDown = true;
        //计算旋转轴
        Vector3 pos = collision.contacts[0].point;
        Vector3 objectPos = gameObject.transform.position;
        Vector3 dir = new Vector3(objectPos.x, 0, objectPos.z) - new Vector3(pos.x, 0, pos.z);
        axis = Vector3.Cross(gameObject.transform.up, dir.normalized);
        time = timeDown;
    }
    public void RotateAngle()
    {
        gameObject.transform.Rotate(axis, deltaAngle);
    }

    void Update()
    {
        UpdateAngle();
    }

    void Hide()
    {
        TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
        ta.delay = 2f;
        ta.duration = 1f;
        ta.from = 1;
        ta.to = 0;
        Destroy(gameObject, 4);
    }

    public void UpdateAngle()
    {
        if (isDown)
        {
            // Once CurrentAngle reaches zero, the frame counter is zeroed and rotation stops.
            if (CurrentAngle <= 0)
            {
                Fps_11 = 0;
            }
            else
            {
                Fps_11++;
                // Worked example for the first frame: Fps_11 becomes 2, so the speed gains (0.01 +
                // 0.1 × 2)² = 0.0441 and reaches about 40.054. At deltaTime 0.02 the tree turns
                // about 0.80 degrees, then the speed decays to about 36.05. Later the squared term
                // grows with each frame and outweighs the decay.
                AngleSpeed += System.Math.Pow(0.009999999776482582 + AccAngleSpeed * Fps_11, 2);
                deltaAngle = (float)AngleSpeed * Time.deltaTime;
                CurrentAngle -= deltaAngle;
                AngleSpeed = AngleSpeed * 0.8999999761581421;
                RotateAngle();
            }
            time -= Time.deltaTime;
        }
    }
    public override void OnCollisionBullet(GameObject collision)
    {
        isDown = true;
        //计算旋转轴
        Vector3 pos = collision.transform.position;
        Vector3 objectPos = gameObject.transform.position;
        // Here dir runs from the tree toward the bullet, the reverse of the tank cases. As a
        // result, the tree turns the opposite way about the axis.
        Vector3 dir = new Vector3(pos.x, 0, pos.z) - new Vector3(objectPos.x, 0, objectPos.z);
        axis = Vector3.Cross(gameObject.transform.up, dir.normalized);

        time = timeDown;
    }
}
