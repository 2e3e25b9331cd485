/*
 * Sends log text to a server as HTTP GET requests through WWW coroutines. GetInstance creates the
 * component on first use. Awake also stores it as the instance and replaces the static logList
 * with an empty list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetLog : MonoBehaviour {

	public static List<string> logList;
	private static NetLog instance;
	private long timestamp;

	public static NetLog GetInstance()
	{
		if (instance != null)
			return instance;
		
		GameObject go = new GameObject("log");
		instance = go.AddComponent<NetLog>();
		return instance;
	}

	void OnDestroy()
	{
		instance = null;
	}
	
	void Awake ()
	{
		logList = new List<string> ();
		timestamp = (int)(System.DateTime.Now.Ticks - 621355968000000000);
		instance = this;
		StartCoroutine (Post ());
	}

	string url = "http://203.0.113.10/post.php";
	public void Log(string str)
	{
		// Only spaces are replaced before the text goes into the query string; other characters
		// are inserted as they are.
		str = str.Replace(" ", "_");
		str.Trim();
		string url = string.Format("http://log.game-server.example:10009/?act=log&b=data&uid={0}&channel={1}&type={2}&log={3}", SysEnv.userID.ToString(),ResSetting.currentChannelName,(int)ELogType.Log,str);
		StartCoroutine(Post(url));
	}

	/// <summary>
	/// Waits for the request to complete and logs its error text if there is one.
	/// </summary>
	IEnumerator Post(string content)
	{
		WWW www = new WWW(content);
		yield return www;
		if (www.error != null)
		{
			Util.LogError(www.error);
		}
	}

	public void PostLog (string str, EModule module = EModule.none)
	{
	}

	IEnumerator Post ()
	{
        yield return null;
	}
    
}
