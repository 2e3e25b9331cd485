using UnityEngine;

public class TankTerrainContactor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionStay(Collision col)
	{
		Util.Log(col.collider.name);
		// Only logs every contact's collider name each physics step; the terrain cast result is
		// not used.
		if (col.collider is TerrainCollider)
		{
			TerrainCollider  terrain = col.collider as TerrainCollider;
		}
	}
}
