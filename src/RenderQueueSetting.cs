/*
 * At Start, sets the material render queue of each active Renderer on this object and its children
 * to m_renderQueue.
 */
using UnityEngine;

public class RenderQueueSetting : MonoBehaviour {

    public int m_renderQueue=4000;
	// Use this for initialization
	void Start () {

        Renderer[] sprites = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer item in sprites)
        {
            item.material.renderQueue = m_renderQueue;
        }
	    
	}
}
