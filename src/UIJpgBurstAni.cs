/*
 * UIBurstAni creates an effect object and hands it a target UITexture, then turns the effect on
 * and off with its own enable state. UIBurstPilot makes its camera render into a new 600x400
 * render texture and shows that texture in the target UITexture.
 */
using UnityEngine;

public class UIBurstAni : MonoBehaviour
{
	public UITexture effectTex;
	protected GameObject effect;

	void Awake()
	{
        // The effect is a separate object, so Awake must give its UIBurstPilot the target before
        // that pilot's Start runs.
        effect = Common.GenerateResource("Effect/ui_baozou_fire_01", ObjectState.State.Normal);
        UIBurstPilot tex = effect.GetComponent<UIBurstPilot>();
		tex.targetUITex = effectTex;
	}

	void OnEnable()
	{
		if(effect != null)
		effect.SetActive(true);
	}

	void OnDisable()
	{
		effect.SetActive(false);
	}

	void OnDestroy()
	{
		effect = null;
	}
}


public class UIBurstPilot : MonoBehaviour
{
	/** store the target camera to user later*/
	public Camera camera;
	/** store the target component to user later*/
	public UITexture targetUITex;

	private RenderTexture rt;

	void OnEnable()
	{
		
	}

	void Start()
	{
		if(rt == null)
		{
			// The texture is made once, with 16-bit depth. The camera field must already be
			// assigned by this point.
			rt = new RenderTexture (600, 400, 16);
			camera.targetTexture = rt;
			targetUITex.mainTexture = rt;
		}
	}

	void OnDestroy()
	{
		// The render texture is created by this component, so it is destroyed along with it.
		GameObject.Destroy(rt);
	}
}
