/*
 * Shows the notice text held in SysEnv.notice in a window with a header and a close button that
 * hides the window. A locked notice has no close button.
 */
using UnityEngine;

public class UINotice : MonoBehaviour {

    protected UILabel content;
    protected UILabel header;

    protected GameObject btnClose;

    public bool locked;

    void Awake() {
        UIObjectMap objmap = GetComponent<UIObjectMap>();
        content = objmap.Get("Content").GetComponent<UILabel>();
        header = objmap.Get("Header").GetComponent<UILabel>();
        btnClose = objmap.Get("Close");
        UIEventListener.VoidDelegate del = (go) => { 
            gameObject.SetActive(false);            
        };

        UIEventListener.Get(btnClose).onClick = del;
    }

    public void SetNotice() {
        string notice = SysEnv.notice;
        // The notice must split into exactly two parts, header then body: "News|Body" fills both
        // labels. Any other count logs an error and leaves the labels unchanged.
        string[] noticeArr = notice.Split(new char[]{'|'});
        if (noticeArr.Length == 2) {
            header.text = noticeArr[0];
            content.text = noticeArr[1];
        } else {
            Debug.LogError("wrong format");
        }
    }

	void Start () {
        SetNotice();
        if (locked) {
            btnClose.SetActive(false);
            Debug.Log("锁定公告");
        } else {
            btnClose.SetActive(true);
        }
	}
	
	void Update () {
	
	}
}
