/*
 * Holds the battle-wide tuning values as serialized fields grouped under Inspector headers:
 * physics materials, camera, bullet, tank suspension and handling, AI area scoring, colors and a
 * parameter factor. Other code reaches them through the static instance, which is assigned in
 * Start. Until this component's Start has run, instance stays null unless another BattleEnv has
 * already set it.
 */
using UnityEngine;

public class BattleEnv : MonoBehaviour
{
    /// <summary>
    /// Static so other code can read the settings without a scene lookup; it holds whichever
    /// BattleEnv ran Start last.
    /// </summary>
    public static BattleEnv instance;

    [Header("PhysicsMaterials")]
    public PhysicMaterial tankPhysics;
    public PhysicMaterial groundPhysics;
    public PhysicMaterial defaultPhysics;

    [Header("摄像机")]
    public float camFOV = 40;
    public float camYDamper = 1.2f;
    public float camYDist = 5;
    public float camZDist = 10;
    public float camLockFrastrum = 10;

    [Header("子弹")]
    public float bulletDuraTime = 1f;
    public float bulletSize = 1.5f;

    [Header("坦克悬挂")]
    public float tankSpring = 0.5f;
    public float tankSpringEularDrag = 20;
    public float tankSpringConnectOffset = -0.02f;
    public float tankSpringMass = 0.4f;
    public float tankSpringDamper = 6;
    public float tankSpringMimDistance = 0.001f;
    public float tankSpringMaxDistance = 0.002f;
    public float tankSpringXScale = 0.8f;
    public float tankSpringZScale = 0.8f;
    public float tankFireForceStrength = 50;
    public float tankBodyEularDrag = 12;
    public float centerOfMassY = -2;
    public float drag = 0.3f;
    public float tankAcclLimit = 20;
    public float tankRigSpeedSync = 1.5f;

    [Header("AI")]
    public int ai_areaGridSize = 4;
    public float ai_thinkTime = 0.5f;
    public float ai_areaAnalysis = 5;
    public float area_change = 2;
    public float area_friendRank = 20;
    public float area_attackRank = 20;
    public float area_crowdedRank = 5;
    public float area_forceRank = 20;
    public float area_areaAttackScore = 5;

    [Header("Color")]
    public Color black = new Color(0.01f,0.01f,0.01f);
    public Color green = Color.green;

    [Header("Parameters addon")]
    public float parameterFactor = 1.3f;

    void Start()
    {
        instance = this;
    }
}
