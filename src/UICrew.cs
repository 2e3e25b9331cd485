/*
 * Holds three crew panel widget references; Start and Update are empty.
 */
using UnityEngine;

public class UICrew : MonoBehaviour {

	public UIWidget UICrewSkill ;
    public UIWidget UICrewSkillSpeedup;
    public UIWidget UICrewProficiency;


	void Start () {
	
	}
	
	void Update () {
	
	}
}
