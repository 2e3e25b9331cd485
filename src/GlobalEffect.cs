/*
 * Publishes an assigned light map and its settings as global shader values at start, then sets any
 * Light on the same object to 0.1 intensity.
 */
using UnityEngine;

public class GlobalEffect : MonoBehaviour
{
    public Texture2D lightMap;
	public Vector3 lightDir;
	public float Aspect = 1000;
	public float Attent = 1;
	public Vector3 TerrianPosOffset;
	public static GlobalEffect instance;
	/// <summary>
	/// Set only when a light map was assigned.
	/// </summary>
	public static bool HasLightMapEffect;
	
	public float hsv;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
        if(lightMap != null)
        {
            Debug.Log("set lightmap");
            Shader.SetGlobalTexture("Global_LightMap", lightMap);
			// Aspect is sent as its reciprocal, so the default 1000 gives 0.001.
			Shader.SetGlobalFloat("Global_Aspect", 1 / Aspect);
            Shader.SetGlobalFloat("Global_Param", Attent);
			Shader.SetGlobalFloat("Global_Hsv", hsv);
			HasLightMapEffect = true;
        }
		
		var l = GetComponent<Light>();
		if(l != null)
            l.intensity = 0.1f;
	}
}
