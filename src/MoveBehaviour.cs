/*
 * Moves this object's CharacterController from WASD input in FixedUpdate. In LateUpdate it passes
 * the position of go, relative to a terrain offset, to every MeshRenderer under go as a lightmap
 * shader vector.
 */
using UnityEngine;
public class MoveBehaviour :MonoBehaviour
{
	/// <summary>
	/// Set from the collision flags of the last Move; input is read only while it is true, so
	/// airborne motion keeps its last horizontal velocity.
	/// </summary>
	bool ground;
	CharacterController character;
    public GameObject go;
	private Vector3 moveDir = Vector3.zero;
	public float RunSpeed =5;
	// Use this for initialization
	void Start ()
	{
		character = gameObject.GetComponent<CharacterController> ();
        
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Each axis gets -1, 0 or 1, with A taking priority over D and W over S; the vector is
		// turned into world space and scaled by RunSpeed.
		if (ground) {
			moveDir = new Vector3 (0, 0, 0);
			if (Input.GetKey (KeyCode.A)) {
				moveDir.x = -1;
			} else if (Input.GetKey (KeyCode.D)) {
				moveDir.x = 1;
			}
			if (Input.GetKey (KeyCode.W)) {
				moveDir.z = 1;
			} else if (Input.GetKey (KeyCode.S)) {
				moveDir.z = -1;
			}
			moveDir = transform.TransformDirection (moveDir);
			moveDir *= RunSpeed;
		}
		// Adds 40 units/s² of downward speed; this accumulates while airborne and resets once
		// grounded, because moveDir is rebuilt then.
		moveDir.y -= 20 * 2 * Time.deltaTime;

		CollisionFlags CF = character.Move (moveDir * Time.deltaTime);

		ground=((CF & CollisionFlags.Below) != 0);
    }

	void LateUpdate()
	{
        Vector3 lightMap = Vector3.zero;
        if(GlobalEffect.instance != null)
        {
            // When no GlobalEffect instance exists, the offset stays zero.
            lightMap = go.transform.position - GlobalEffect.instance.TerrianPosOffset;
        }
        
        if (GlobalEffect.HasLightMapEffect)
        {
            MeshRenderer[] renderList = go.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < renderList.Length; ++i)
            {
                // The offset is scaled by 1/1000; an offset of (500, y, 250) gives (0.5, 0.25, 0,
                // 0).
                renderList[i].material.SetVector("lightMap", new Vector4(lightMap.x / 1000f, lightMap.z / 1000f, 0, 0));
                renderList[i].material.SetFloat("IsUseLight", 1); 
            } 
        }
	}
}
