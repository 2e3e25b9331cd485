/*
 * Makes this object a button that loads the chat scenario when clicked.
 */
using UnityEngine;

public class UIChatOpen : MonoBehaviour {

    void Start() {
        UIEventListener.Get(gameObject).onClick = OnClickChat;
    }

    void Update () {
	
	}

    public void OnClickChat(GameObject go) {
        SystemLoader.LoadScenerio(EScenario.chat);
    }
}
