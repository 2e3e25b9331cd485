/*
 * Loads every prefab under Resources/Tank at startup, then renders each one in turn through the
 * assigned camera. Each render is saved as a 256x256 PNG at the matching path under
 * Resources/TankImages. Every instance gets a one-second wait and an end-of-frame wait before
 * rendering, and is destroyed after saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TankPicTool : MonoBehaviour {
	public string[] files;
	public GameObject go;
	public int index;
	public Camera camera;
	public RenderTexture rt;
	public List<UnityEngine.Object> objs=new List<UnityEngine.Object>();
	void Awake(){
		files = Directory.GetFiles(Application.dataPath + "/Resources/Tank", "*.prefab", SearchOption.AllDirectories);
		if(!Directory.Exists(Application.dataPath + "/Resources/TankImages/")){
			Directory.CreateDirectory (Application.dataPath + "/Resources/TankImages/");
		}
		foreach (string name in files) {
			Debug.Log(name.Replace(Application.dataPath + "/Resources/", string.Empty).Replace(".prefab",string.Empty).Replace("\\","/"));
			UnityEngine.Object prefab=Resources.Load(name.Replace(Application.dataPath + "/Resources/", string.Empty).Replace(".prefab",string.Empty).Replace("\\","/"));
			objs.Add(prefab);
		}
		StartCoroutine (Render ());
	}

	IEnumerator Render(){
		while(index<objs.Count){
			UnityEngine.Object o=objs[index];
			go=GameObject.Instantiate(o) as GameObject;
			rt=new RenderTexture(256,256,24);
			camera.targetTexture=rt;
			yield return new WaitForSeconds(1);

			yield return new WaitForEndOfFrame();
			camera.Render();
			// The output path mirrors the prefab path, with Tank replaced by TankImages and
			// .prefab by .png.
			SaveRenderTextureAsPNG(camera,files[index].Replace("/Resources/Tank","/Resources/TankImages").Replace(".prefab",".png"));
			index++;
			Destroy(go);
		}
	}
	/// <summary>
	/// Makes the camera's target the active render texture, reads it into a temporary Texture2D,
	/// encodes it and writes the bytes. Returns false when there is no target or the write throws,
	/// and the temporary texture is destroyed either way.
	/// </summary>
	public bool SaveRenderTextureAsPNG(Camera cam,string filename){
		if (cam.targetTexture == null) {
			return false;
		}
		RenderTexture prev=cam.targetTexture;
		RenderTexture.active = prev;
		Texture2D png = new Texture2D (prev.width, prev.height, TextureFormat.ARGB32,false);
		png.hideFlags = HideFlags.HideAndDontSave;
		png.ReadPixels (new Rect (0, 0, prev.width, prev.height), 0, 0);
		png.Apply ();
		RenderTexture.active = null;
		try {
			byte[] bytes=png.EncodeToPNG();
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			FileStream file=File.OpenWrite(filename);
			file.Write(bytes,0,bytes.Length);
			file.Close();
		} catch (Exception ex) {
			Debug.LogError(ex.Message);
			return false;
		} finally {
			NGUITools.DestroyImmediate (png);
		}
		return true;
	}
}
