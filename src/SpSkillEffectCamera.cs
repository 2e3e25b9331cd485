/*
 * Holds one effect object in static state. SpSkillEffectRender hands its effect over in Start, and
 * Done destroys that effect and the background if they exist. Because the fields are static, a
 * later Process replaces the earlier effect without destroying it.
 */
using hamsterbyte.PoolMaster;
using UnityEngine;

public class SpSkillEffectCamera
{
    static GameObject targetEffect = null;
    static GameObject background = null;
    static GameObject panel = null;

    public static void Process(GameObject go)
    {
        targetEffect = go;
    }

    public static void Done()
    {
        if(targetEffect)
            GameObject.Destroy(targetEffect);
        if(background)
            GameObject.Destroy(background);
    }
}

public class SpSkillEffectRender : MonoBehaviour
{
    public GameObject effect;
    void Start()
    {
        SpSkillEffectCamera.Process(effect);
    }
}
