/*
 * Runs a login screen with login, registration and password-reset panels that take turns being
 * visible. Handlers check the input, then start a coroutine that posts a form, waits, and reads
 * the JSON reply: any "message" is shown and an "id" counts as success. Passwords are sent only as
 * SHA1_Hash of "email:password", both trimmed and lower-cased. A successful login or registration
 * saves the typed credentials under one preferences key, which Start reads back to fill the login
 * fields. The static Login overloads post a similar form, or a device ID alone, to fixed endpoints
 * and pass the reply to OnLoginReturn.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
public class SolvoNexAuth : MonoBehaviour
{
    const string key = "namepass";
    public UIInput email;
    public UIInput password;
    public GameObject login;
    public GameObject reg;
    public GameObject forgetpassword;
    public GameObject loginPanel;
    public GameObject forgetPanel;
    public GameObject back;
    public UIInput email_forget;
    public GameObject email_forget_send;
    public GameObject regPanel;
	public UIInput reg_email;
	public UIInput reg_password;
	public GameObject reg_back;
	public GameObject reg_send;

    /// <summary>
    /// Endpoints for ReqLogin, ReqReg and ReqForget; because these are public fields, values set in
    /// the Inspector replace these defaults.
    /// </summary>
    public string url_auth = "http://localhost:8000/api/auth";
    public string url_reg = "http://localhost:8000/api/reg";
    public string url_reset_password = "http://localhost:8000/api/req_reset_password";
    // Use this for initialization
    void Start()
    {
		SDKManager.LogEvent("SDK_LoginStart");
        UIEventListener.Get(login).onClick = OnLogin;
        UIEventListener.Get(email_forget_send).onClick = OnForget;
        UIEventListener.Get(reg).onClick = OnRegPanel;
		UIEventListener.Get(reg_send).onClick = OnReg;
        UIEventListener.Get(forgetpassword).onClick = OnForgetPassword;
        UIEventListener.Get(back).onClick = OnBackLoginPanel;
		UIEventListener.Get(reg_back).onClick = OnBackLoginPanel;

		regPanel.gameObject.SetActive(false);
        // Shows the login panel and hides the other two; the handler ignores its argument.
        OnBackLoginPanel(back);
        if (GamePlayerPrefs.HasKey(key))
        {
            string namepass = GamePlayerPrefs.GetString(key);
            email.value = namepass.Split('|')[0];
            password.value = namepass.Split('|')[1];

        }
    }
    void OnRegPanel(GameObject go)
    {
		loginPanel.gameObject.SetActive(false);
		regPanel.gameObject.SetActive(true);
    }

    void OnForget(GameObject go)
    {
        if(string.IsNullOrEmpty(email_forget.value))
        {
            UIMessageBox.Show(Common.Localized("邮箱不能为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            return;
        }
        if (!Regex.IsMatch(email_forget.value, @"^[a-zA-Z0-9_.\-]+@[a-zA-Z\-0-9]+(\.[a-zA-Z]+){1,2}$"))
        {
            UIMessageBox.Show(Common.Localized("邮箱格式不正确"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            return;
        }
        StartCoroutine(ReqForget());
    }
    IEnumerator ReqForget()
    {
        Common.ShowLoading(10);
        WWWForm form = new WWWForm();
        // Trimmed and lower-cased before sending, the same way ReqLogin treats the login e-mail.
        string email = this.email_forget.value.Trim().ToLower();
        form.AddField("email", email);
        WWW req = new WWW(url_reset_password, form);
        Debug.Log(string.Format("===req==== {0}",email));
		SDKManager.LogEvent("req_forget");
        yield return req;
        Common.HideLoading();
	
        // A transport or HTTP error ends the coroutine here, so JSON is parsed only from a reply
        // that arrived.
        if (!string.IsNullOrEmpty(req.error))
        {
            UIMessageBox.Show(req.error, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_forget_error");
            yield break;
        }

        string datajson = req.text;
        JsonData jdata = JsonMapper.ToObject(datajson);
        Debug.Log(datajson);
        // When a reply carries both keys, both Show calls run, the server message first and the
        // sent notice after it.
        if (jdata.Contains("message"))
        {
            UIMessageBox.Show(jdata["message"].ToString(), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
        if (jdata.Contains("id"))
        {
            UIMessageBox.Show(Common.Localized("密码重置验证已发送至您的邮箱，请登陆邮箱查看"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_forget_success");
        }
    }

    void OnBackLoginPanel(GameObject go)
    {
        loginPanel.gameObject.SetActive(true);
		forgetPanel.gameObject.SetActive(false);
		regPanel.gameObject.SetActive(false);
    }
    void OnForgetPassword(GameObject go)
    {
        // Copies the login e-mail over so the reset form starts filled in.
        email_forget.value = email.value;
        loginPanel.gameObject.SetActive(false);
        forgetPanel.gameObject.SetActive(true);
    }

	void OnLogin(GameObject go)
	{
		if (string.IsNullOrEmpty(email.value))
		{
			UIMessageBox.Show(Common.Localized("邮箱不能为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		if (!Regex.IsMatch(email.value, @"^[a-zA-Z0-9_.\-]+@[a-zA-Z\-0-9]+(\.[a-zA-Z]+){1,2}$"))
		{
			UIMessageBox.Show(Common.Localized("邮箱格式不正确"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		if (string.IsNullOrEmpty(password.value))
		{
			UIMessageBox.Show(Common.Localized("密码不能为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		// Checks the raw value before trimming, so six spaces pass here and ReqLogin then hashes
		// an empty password.
		if (password.value.Length<6)
		{
			UIMessageBox.Show(Common.Localized("密码长度不能小于6个字符"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		Debug.Log ("===onlogin====");
		StartCoroutine(ReqLogin());
	}

	public static string SHA1_Hash(string old_string)
	{
		SHA1 sha1 = new SHA1CryptoServiceProvider();
		// This is one implementation of the abstract class SHA1.
		byte[] result = sha1.ComputeHash(System.Text.Encoding.Default.GetBytes(old_string));
		// BitConverter gives pairs such as "0A-1F-..."; removing the dashes and lower-casing
		// leaves 40 lower-case hex digits.
		string str = System.BitConverter.ToString(result);
		str = str.Replace("-", "");
		str = str.ToUpper();
		return str.ToLower();
	}

	/// <summary>
	/// Shared reply handling for both static Login overloads: shows any "message", and on an "id"
	/// records it as the user name and hands over to UILogin.
	/// </summary>
	static void OnLoginReturn(string datajson)
	{
		JsonData jdata = JsonMapper.ToObject(datajson);
		Common.Log(datajson);
		if (jdata.Contains("message"))
		{
			UIMessageBox.Show(jdata["message"].ToString(), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
		}
		if (jdata.Contains("id"))
		{
			SDKManager.userName = jdata["id"].ToString();

			UILogin.instance.OnLogin(null);
			SDKManager.LogEvent("req_login_success");
		}
	}

	/// <summary>
	/// Being static, it must be started with StartCoroutine by some MonoBehaviour. Unlike ReqLogin,
	/// it also sends a device ID, and it hides the loading indicator only after the reply has been
	/// handled.
	/// </summary>
	public static IEnumerator Login(string email, string pwd, string deviceID)
	{
		Common.ShowLoading(10);
		WWWForm form = new WWWForm();
		// The saved e-mail and password are kept as typed: the form's hash is made of them trimmed and lower-cased.
		email = email.Trim().ToLower();
		pwd = SHA1_Hash(email + ':' + pwd.Trim().ToLower());
		form.AddField("email",email);
		form.AddField("passwd",pwd);
		form.AddField("device",deviceID);
		WWW req = new WWW("https://game-service.example/api/auth1", form);
		yield return req;
		if (!string.IsNullOrEmpty( req.error))
		{
			UIMessageBox.Show (req.error, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_login_error");
		} 
		else
		OnLoginReturn(req.text);
		Common.HideLoading();
	}


	/// <summary>
	/// Logs in by device ID alone, with no e-mail or password, and handles the reply the same way.
	/// </summary>
	public static IEnumerator Login(string deviceID)
	{
		Common.ShowLoading(10);
		WWWForm form = new WWWForm();
		form.AddField("device",deviceID);
		WWW req = new WWW("https://game-service.example/api/login_with_device", form);
		yield return req;
		if (!string.IsNullOrEmpty( req.error))
		{
			UIMessageBox.Show (req.error, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_login_error");
		} 
		else
			OnLoginReturn(req.text);
	}

    IEnumerator ReqLogin()
    {
        Common.ShowLoading(10);
        WWWForm form = new WWWForm();
		string email = this.email.value.Trim().ToLower();
		// Because both values are lower-cased before hashing, "Secret1" and "secret1" produce the
		// same hash.
		string password = this.password.value.Trim().ToLower();
		form.AddField("email", email);
		string pass = SHA1_Hash(email + ":" + password);
        form.AddField("passwd",pass);
        WWW req = new WWW(url_auth, form);
        Common.Log(string.Format("===req==== {0}",email));
		SDKManager.LogEvent("req_login");
        yield return req;
        // Hidden before the reply is checked, so an error box appears after the loading indicator
        // is gone.
        Common.HideLoading();
	
        if (!string.IsNullOrEmpty(req.error))
        {
            UIMessageBox.Show(req.error, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_login_error");
            yield break;
        }

        string datajson = req.text;
        JsonData jdata = JsonMapper.ToObject(datajson);
        Debug.Log(datajson);
        if (jdata.Contains("message"))
        {
            UIMessageBox.Show(jdata["message"].ToString(), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
        if (jdata.Contains("id"))
        {
            SDKManager.userName = jdata["id"].ToString();

            // Deactivating the object stops its coroutines at their next yield; none is left here,
            // so the lines below still run.
            base.gameObject.SetActive(false);

            UILogin.instance.OnLogin(null);
            SaveUserPass();
			SDKManager.LogEvent("req_login_success");
        }
    }
    public void SaveUserPass()
    {
        string namepass = email.value + "|" + password.value;
        GamePlayerPrefs.SetString(key, namepass, true);
    }

	void OnReg(GameObject go)
	{
		if (string.IsNullOrEmpty(reg_email.value))
		{
			UIMessageBox.Show(Common.Localized("邮箱不能为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		if (!Regex.IsMatch(reg_email.value, @"^[a-zA-Z0-9_.\-]+@[a-zA-Z\-0-9]+(\.[a-zA-Z]+){1,2}$"))
		{
			UIMessageBox.Show(Common.Localized("邮箱格式不正确"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		// Registration checks only for an empty password; OnLogin's six-character minimum is not
		// applied here.
		if (string.IsNullOrEmpty(reg_password.value))
		{
			UIMessageBox.Show(Common.Localized("密码不能为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			return;
		}
		Debug.Log ("===onreg====");
		StartCoroutine(ReqReg());

	}
	IEnumerator ReqReg()
	{
		Common.ShowLoading(10);
		WWWForm form = new WWWForm();
		string email = reg_email.value.Trim().ToLower();
		string password = reg_password.value.Trim().ToLower();
		// The normalised e-mail is sent as both name and e-mail.
		form.AddField("name",email);
		form.AddField("email", email);
		string pass = SHA1_Hash(email + ":" + password);
		form.AddField("passwd",pass);
		WWW req = new WWW(url_reg, form);
		Debug.Log(string.Format("===req==== {0}",email));
		SDKManager.LogEvent("req_reg");
		yield return req;
		Common.HideLoading();

		if(!string.IsNullOrEmpty(req.error))
		{
			UIMessageBox.Show(req.error, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
			SDKManager.LogEvent("req_reg_error");
			yield break;
		}

		string datajson = req.text;
		JsonData jdata = JsonMapper.ToObject(datajson);
		Debug.Log(datajson);
		if (jdata.Contains("message"))
		{
			UIMessageBox.Show(jdata["message"].ToString(), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
		}
		if (jdata.Contains("id"))
		{
			SDKManager.userName = jdata["id"].ToString();

			// Follows the same success order as ReqLogin: hide this screen, hand over to UILogin,
			// then save the credentials.
			base.gameObject.SetActive(false);

			UILogin.instance.OnLogin(null);

			// Overwrites any saved login with the registration input, so the next Start fills in
			// these values.
			string namepass = reg_email.value + "|" + reg_password.value;
			GamePlayerPrefs.SetString(key, namepass, true);
			SDKManager.LogEvent("req_reg_success");
		}
	}

}
