/*
 * Start wires the OK button's click to destroy this panel's whole game object.
 */
using UnityEngine;

public class UIMonth : MonoBehaviour
{
    public GameObject OkBtn;
	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(OkBtn).onClick = OnClcikOkBtn;
	}

    void Update()
    {
    }

    void OnClcikOkBtn(GameObject get)
    {
        Destroy(gameObject);
    }
}
