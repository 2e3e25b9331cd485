/*
 * Shows a texture named by two public strings on the sibling UITexture, checking for a change
 * every frame. Awake and Update both call ChangeTexture, which loads the texture only when the
 * name has changed and is not empty.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class StringToTexture : MonoBehaviour 
{
	private UITexture texture;
	
	private string oldTextureName;
	
	public string resPath;
	public string textureName;
		
	// Use this for initialization
	void Awake () 
	{
		texture = GetComponent<UITexture>();	
		ChangeTexture();
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		ChangeTexture();
	}
	
	/// <summary>
	/// Tries "resPath/textureName" first, then the same path under "Icon/". If neither loads, the
	/// current texture stays on screen.
	/// </summary>
	void ChangeTexture()
	{
		if(oldTextureName != textureName && !string.IsNullOrEmpty(textureName))
		{
			// The name is recorded before loading, so a name that fails to load is not retried
			// every frame.
			oldTextureName = textureName;
			string path = resPath + "/" + textureName;
			Texture t = ResManager.Load(path, null, ObjectState.State.Normal) as Texture;
			if(!t)
			{
				t = ResManager.Load("Icon/" + path, null, ObjectState.State.Normal) as Texture;
			}
			
			if(t)
			{
				texture.mainTexture = t;	
			}
		}
	}	
}
