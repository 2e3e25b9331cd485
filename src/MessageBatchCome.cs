/*
 * Holds a count label for batched messages; no behaviour yet.
 */
using UnityEngine;

public class MessageBatchCome : MonoBehaviour {

    public UILabel count;

	void Start () {
	
	}

	void Update () {
	}
}
