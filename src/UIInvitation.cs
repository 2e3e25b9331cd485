/*
 * Checks an invitation code typed by the player, sends it through IPServerManager, and opens a web
 * page from a second button. Start wires both buttons and clears the tip label on every input
 * change. A code must be exactly 8 ASCII letters or digits, and it is upper-cased before being
 * logged and sent.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class UIInvitation : UnityEngine.MonoBehaviour
{
	public UIInput input_invitation;

	public UILabel lb_tip;

	public GameObject ob_invitation;

	public GameObject ob_openUrl;

	public static UIInvitation instance;

	public bool isTouch;

	private void Start()
	{
		instance = this;
		UIEventListener.Get(ob_invitation).onClick = Invitation;
		UIEventListener.Get(ob_openUrl).onClick = OpenUrl;
		input_invitation.onChange.Add(new EventDelegate(OnChangeInput));
	}

	private void Update()
	{
	}

	private void OnChangeInput()
	{
		lb_tip.text = string.Empty;
	}

	private void OpenUrl(GameObject obj)
	{
		UnityEngine.Application.OpenURL("http://portal.example/appointment");
	}

	private void Invitation(GameObject obj)
	{
		string text = input_invitation.value;
		// Length is checked before the pattern and both failures show the same tip; for example,
		// "ab12cd3!" passes the length check but fails the pattern.
		if (text.Length != 8)
		{
			lb_tip.text = "激活码格式错误";
			return;
		}
		Regex regex = new Regex("^[a-zA-Z0-9]{8}$");
		if (!regex.IsMatch(text))
		{
			lb_tip.text = "激活码格式错误";
		}
		else
		{
			isTouch = true;
			Common.ShowLoading(10f);
			NetLog.GetInstance().PostLog("发送邀请码：" + text.ToUpper(), EModule.invitation);
			IPServerManager.Send_Invitation(text.ToUpper());
		}
	}

	private void OnDestroy()
	{
		isTouch = false;
		instance = null;
	}
}
