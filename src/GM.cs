/*
 * Handles commands typed into a debug input field. Words containing guide, triggle or undo change
 * guide progress locally, and any other text goes to the server as a GM message.
 */
using UnityEngine;

public class GM : MonoBehaviour {

	public UIInput input;
	public UIButton send;
	public static GM instance;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(send.gameObject).onClick = OnSend;
		DontDestroyOnLoad(gameObject);
		instance = this;
	}
	
	public void OnSend(GameObject go) {
		print(input.value);
		
		string[] commands = input.value.Split(' ');
		
		// IndexOf matches anywhere in the first word, and a missing or non-numeric second word
		// makes int.Parse throw.
		if (commands[0].IndexOf("guide") > -1){
			int sequence = int.Parse(input.value.Split(' ')[1]);
			// "guide -1" resets the guide mask number to 0; any other number marks that sequence
			// complete and skips the running guide.
			if (sequence == -1){
				UIGuideManager.SetGuideMaskNum(0);
			}else {
				UIGuideManager.SetGuideComplete(UIGuideManager.Type.sequence, sequence);
				if (UIGuideManager.currentGuide != null)
					UIGuideManager.currentGuide.Skip();
			}
		}else if (commands[0].IndexOf("triggle") > -1){
			int triggle = int.Parse(input.value.Split(' ')[1]);
			UIGuideManager.SetGuideComplete(UIGuideManager.Type.trigger, triggle);
		}else if (commands[0].IndexOf("undo") > -1) {
			int id = int.Parse(input.value.Split(' ')[1]);
			UIGuideManager.SetTriggleUndo(id);
		}else {
			Message.GMMessageReq req = new Message.GMMessageReq();
			req.cmd = input.value;
			req.type = 1;
			
			Common.SendNewProto(req, true, false, 254u);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
