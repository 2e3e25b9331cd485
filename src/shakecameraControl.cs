/*
 * Waits StartTime seconds, then calls SC_shakeCamera.shakeCamera every frame until shaketime more
 * seconds pass and end turns true.
 */
using UnityEngine;

public class shakecameraControl : MonoBehaviour {
    float time = 0;
    float Time0 = 0;
    public bool end = false;
    public float StartTime = 2;
    public float shaketime = 2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Neither timer is reset, so setting end back to false gives just one more call.
        if (!end)
        {
            time += Time.deltaTime;
            if (time >= StartTime)
            {
                Time0 += Time.deltaTime;
                SC_shakeCamera.shakeCamera();
                if (Time0 >= shaketime)
                {
                    end = true;
                }
            }
        }
	}
}
