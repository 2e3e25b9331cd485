using UnityEngine;

public class TestMaterial : MonoBehaviour {

    public MeshRenderer mr;

	// Use this for initialization
	void Start ()
    {
        // Shader.Find returns null if the shader is not included in the build.
        mr.material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        // The level changes 5 seconds after start.
        t = Time.time+ 5;

    }

    float t;
	// Update is called once per frame
	void Update () {
        if (Time.time > t)
        {
            Application.LoadLevel("Blank");
        }
        

	}
}
