using UnityEngine;

/// <summary>
/// Loads a texture from Icon/UI_datu by name unless the UITexture already has one.
/// </summary>
public class UISetTexture : MonoBehaviour {


	public string m_textureName;

	// Use this for initialization
	void Start () {

		UITexture texture = GetComponent<UITexture>();
		if (texture != null) {

			if(texture.mainTexture == null)
			{
				Object obj = ResManager.Load("Icon/UI_datu/" + m_textureName,this, ObjectState.State.Normal);

				// A failed load leaves the texture unset.
				if(obj)
				{
					texture.mainTexture = obj as Texture;
				}
			}

		}

	}
	
	// Update is called once per frame
	void Update () {
		


	}
}
