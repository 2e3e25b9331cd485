using UnityEngine;

/// <summary>
/// The moving look of a tank (its IObjectVisual, added by TankPart_Motor): while the tank drives,
/// the road wheels turn and the track texture runs at the tank's speed, backwards when reverseDir
/// is -1. It stands still when idle, stops at death and starts again at rebirth.
/// </summary>
public class TankAnimation : MonoBehaviour, IObjectVisual
{
    // 1 driving forwards, -1 backwards (set by the motor when the tank starts off).
    public float reverseDir = 1f;

    protected TankBase tank;
    protected TankParts parts;
    protected float[] wheelRadius;
    protected Material trackMaterial;
    protected bool active = true;

    void Awake()
    {
        tank = GetComponent<TankBase>();
        parts = GetComponent<TankParts>();
    }

    protected void Prepare()
    {
        if (wheelRadius != null || parts == null)
        {
            return;
        }
        GameObject[] wheels = parts.wheels != null ? parts.wheels : new GameObject[0];
        wheelRadius = new float[wheels.Length];
        for (int i = 0; i < wheels.Length; i++)
        {
            if (wheels[i] != null)
            {
                // The wheel's radius in world units.
                Transform parent = wheels[i].transform.parent;
                float scale = parent != null ? parent.lossyScale.z : 1f;
                wheelRadius[i] = parts.GetWheelSize(wheels[i]).z * 0.5f * scale;
            }
        }
        if (parts.lvdai != null)
        {
            Renderer r = parts.lvdai.GetComponent<Renderer>();
            if (r != null && r.sharedMaterial != null)
            {
                trackMaterial = r.material;
            }
        }
    }

    public void OnBirth()
    {
        active = true;
    }

    public void OnDead()
    {
        active = false;
    }

    /// <summary>
    /// Turns the wheels and runs the track by the distance driven this frame.
    /// </summary>
    public void OnMove()
    {
        if (!active || tank == null || tank.motor == null)
        {
            return;
        }
        Prepare();
        if (parts == null)
        {
            return;
        }
        float distance = tank.motor.currentSpeed * Time.deltaTime * reverseDir;
        float largest = 0f;
        for (int i = 0; i < wheelRadius.Length; i++)
        {
            GameObject wheel = parts.wheels[i];
            float radius = wheelRadius[i];
            if (wheel == null || radius <= 0f)
            {
                continue;
            }
            wheel.transform.Rotate(distance / radius * Mathf.Rad2Deg, 0f, 0f, Space.Self);
            if (radius > largest)
            {
                largest = radius;
            }
        }
        if (trackMaterial != null && largest > 0f)
        {
            // The track texture moves one repeat per turn of the largest wheel.
            Vector2 offset = trackMaterial.GetTextureOffset("_MainTex");
            offset.y = Mathf.Repeat(offset.y + distance / (2f * Mathf.PI * largest), 1f);
            trackMaterial.SetTextureOffset("_MainTex", offset);
        }
    }

    // Nothing turns while the tank stands.
    public void OnIdle()
    {
    }

    // Firing, hits, skills and weather have no animation of their own on the tank model.
    public void OnAttack()
    {
    }

    public void OnHit(Vector3 point)
    {
    }

    public void OnSkill(int id)
    {
    }

    public void Activate(bool b)
    {
        active = b;
    }

    public void ProcessWeather()
    {
    }
}
