/*
 * Shows the server list, saves the player's chosen server and opens the TCP link that asks the IP
 * server for a user id. Start registers OnGetData on TcpAgentClient and rebuilds serverLines from
 * SysEnv.ipServerJsonData, setting refreshList so the next Update builds the area buttons and
 * calls RefreshList with SysEnv.servers. Clicking a list item runs OnSelectServer, which stores
 * the server in SysEnv and connects through TcpAgentClient. On success, OnConnectIPServer keeps
 * the client and stream and sends the id request. A failed connect or send goes through
 * onReConnect, which connects again with the same address and callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using RakNet;
using UnityEngine;

public class UIIPServer : UnityEngine.MonoBehaviour
{
	public struct IPServerData
	{
		public int fg;

		public int id;

		public string ip;

		public string name;

		public int online;

		public int st;

		public uint ipServer_channe_id;

		public string mailIP;

		public int mailPort;

		/// <summary>
		/// Reads id, ip, nm and st from one JSON entry. A missing ip becomes an empty string, but a
		/// missing or non-numeric id or st makes the lookup or int.Parse throw. fg, online, the
		/// channel id and the mail fields start at zero or empty.
		/// </summary>
		public IPServerData(LitJson.JsonData jd)
		{
			id = int.Parse(jd["id"].ToString());
			if (jd.Contains("ip"))
			{
				ip = jd["ip"].ToString();
			}
			else
			{
				ip = string.Empty;
			}
			name = jd["nm"].ToString();
			st = int.Parse(jd["st"].ToString());
			fg = 0;
			online = 0;
			ipServer_channe_id = 0u;
			mailIP = string.Empty;
			mailPort = 0;
		}
	}

	internal class StateObject
	{
		public const int BufferSize = 1024;

		public TcpClient client;

		public int totalBytesRead;

		public byte[] buffer = new byte[1024];
	}

	/// <summary>
	/// Wraps a BitStream taken from BitStreamPool; SendMessage hands the stream back to the pool
	/// only after the write and flush succeed.
	/// </summary>
	public class IPPackage
	{
		private BitStream bs;

		public IPPackage()
		{
			bs = BitStreamPool.GetBitStream();
		}

		public BitStream GetBitStream()
		{
			return bs;
		}

		public byte[] GetData()
		{
			return bs.GetData();
		}

		/// <summary>
		/// Counts only the bytes used, not the buffer size, so SendMessage writes just that many
		/// bytes of GetData's array.
		/// </summary>
		public uint GetDataLength()
		{
			return bs.GetNumberOfBytesUsed();
		}
	}

	/// <summary>
	/// One saved-server record: the server id, the stamp of its last selection from
	/// Common.DateTimeToStamp, and an extra value that OnSelectServer resets to 0.
	/// </summary>
	[System.Serializable]
	public class ServerJsonData
	{
		public int id;

		public int time;

		public int extra;
	}

	public struct IPServerArea
	{
		public int arid;

		public string arnm;

		public string[] list;
	}

	/// <summary>
	/// Connect flag for one server, built from the "s" array of the IP-server JSON; count is left
	/// at zero there.
	/// </summary>
	public struct IPServerLine
	{
		public int id;

		public int count;

		public bool canConnect;
	}

	private const float TIME_OUT = 30f;

	/// <summary>
	/// GamePlayerPrefs key for the saved-server JSON array; GetMyServers and OnSelectServer pass
	/// the same literal rather than this constant.
	/// </summary>
	public const string myserverKey = "minecraft-id";

	public Transform tab_ref;

	private GameObject serverUIList;

	/// <summary>
	/// Set when serverLines is rebuilt. While it is true, Update redraws the screen, and
	/// RefreshList clears it.
	/// </summary>
	private bool refreshList;

	private bool connected;

	public UIScrollView scrollView;

	public UIScrollView serverTypeScrollView;

	public UIGrid serverGrid;

	public GameObject button1;

	private int connectCount;

	private float curTime;

	private bool readDone;

	/// <summary>
	/// Keyed by server id. An id with no entry keeps its item's current status colour, and
	/// selecting it leaves SysEnv.serverState unchanged.
	/// </summary>
	private Dictionary<int, IPServerLine> serverLines = new Dictionary<int, IPServerLine>();

	private List<IPServerArea> areaList = new List<IPServerArea>();

	public static UIIPServer Instance;

	private StateObject state = new StateObject();

	private bool isFirstConnect = true;

	private byte[] readBuffer = new byte[4096];

	private TcpClient client;

	private NetworkStream streamToServer;

	protected bool getServerList;

	/// <summary>
	/// Any exception, including streamToServer still being null before the first connect, is
	/// swallowed and leads to onReConnect.
	/// </summary>
	public void SendMessage(IPPackage msg)
	{
		try
		{
			streamToServer.Write(msg.GetData(), 0, (int)msg.GetDataLength());
			streamToServer.Flush();
			BitStreamPool.Recall(msg.GetBitStream());
		}
		catch (Exception)
		{
			onReConnect();
		}
	}

	/// <summary>
	/// Rebuilds serverLines from the "s" array, where st 4 means not connectable. For example,
	/// {id:7, st:4} gets canConnect false, so RefreshList greys it and OnSelectServer sets
	/// serverState to 4. A duplicate id keeps its last entry.
	/// </summary>
	private void OnGetIPServerData()
	{
		LitJson.JsonData ipServerJsonData = SysEnv.ipServerJsonData;
		areaList.Clear();
		serverLines.Clear();
		for (int i = 0; i < ipServerJsonData["s"].Count; i++)
		{
			LitJson.JsonData jsonData = ipServerJsonData["s"][i];
			IPServerLine value = default(IPServerLine);
			value.id = int.Parse(jsonData["id"].ToString());
			value.canConnect = int.Parse(jsonData["st"].ToString()) != 4;
			serverLines[value.id] = value;
		}
		refreshList = true;
	}

	/// <summary>
	/// A reply with m == 4 carries the user id, the server id and the token. It may also carry "s",
	/// which replaces the selected server (read by IPServerManager.ReadUserID). The start screen is
	/// pushed only if it is not already open.
	/// </summary>
	private void OnGetData(byte[] data)
	{
		if (IPServerManager.ReadUserID(data) && UIStart.instance == null)
		{
			UIManager.Instance.PushUI("UI/Start/UIStart");
		}
	}

	/// <summary>
	/// Parses the saved JSON array into records; an empty stored string gives an empty list.
	/// </summary>
	public List<ServerJsonData> GetMyServers()
	{
		List<ServerJsonData> list = new List<ServerJsonData>();
		string @string = GamePlayerPrefs.GetString("minecraft-id");
		if (@string != string.Empty)
		{
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(@string));
			for (int i = 0; i < jsonData.Count; i++)
			{
				list.Add(LitJson.JsonMapper.ToObject<ServerJsonData>(jsonData[i].ToJson()));
			}
		}
		return list;
	}

	/// <summary>
	/// Stores the choice in SysEnv, makes sure OnGetData is registered and connects to the IP
	/// server. It then records the choice with a fresh time stamp in the saved list.
	/// </summary>
	private void OnSelectServer(GameObject go)
	{
		UIIPListItem component = go.GetComponent<UIIPListItem>();
		IPServerData data = component.data;
		SysEnv.SetSelectedServer(data);
		if (serverLines.ContainsKey(data.id))
		{
			if (serverLines[data.id].canConnect)
			{
				SysEnv.serverState = data.st;
			}
			else
			{
				SysEnv.serverState = 4;
			}
		}
		addEvent();
		TcpAgentClient.Instance.Connect(SysEnv.ipServerAddress, SysEnv.ipServerPort, OnConnectIPServer, true);
		List<ServerJsonData> list = GetMyServers();
		int num = -1;
		// Finds the saved record with this id; if several match, the last one wins.
		for (int i = 0; i < list.Count; i++)
		{
			if (data.id == list[i].id)
			{
				num = i;
			}
		}
		ServerJsonData serverJsonData;
		// A new id gets a fresh record and a known id has its time refreshed, so either way this
		// server sorts to the front.
		if (num == -1)
		{
			serverJsonData = new ServerJsonData();
			serverJsonData.id = data.id;
			serverJsonData.time = Common.DateTimeToStamp(DateTime.Now);
			serverJsonData.extra = 0;
			list.Add(serverJsonData);
		}
		else
		{
			list[num].time = Common.DateTimeToStamp(DateTime.Now);
			list[num].extra = 0;
		}
		List<ServerJsonData> list2 = list;
		// list2 is the same object as list, so the newest-first order from CompareByTime is what
		// gets saved.
		list2.Sort(CompareByTime);
		string value = LitJson.JsonMapper.ToJson(list);
		GamePlayerPrefs.SetString("minecraft-id", value, true);
		SysEnv.SaveUserServerInfo();
	}

	/// <summary>
	/// Only the first instance is stored in Instance; a later one still runs but cannot be reached
	/// through it.
	/// </summary>
	private void Start()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		serverUIList = tab_ref.gameObject;
		addEvent();
		OnGetIPServerData();
	}

	/// <summary>
	/// Adds OnGetData only while no handler is attached, so calls from both Start and
	/// OnSelectServer add it once. If some other handler is already attached, OnGetData is not
	/// added at all.
	/// </summary>
	private void addEvent()
	{
		if (TcpAgentClient.onRecvData == null)
		{
			TcpAgentClient.onRecvData += OnGetData;
		}
	}

	/// <summary>
	/// Closes the current client only while it is still connected, resets the counters and starts a
	/// new connect with OnConnectIPServer as callback.
	/// </summary>
	public void onReConnect()
	{
		if (client != null && client.Connected)
		{
			StopAllCoroutines();
			client.GetStream().Close();
			client.Close();
		}
		resetValue();
		UnityEngine.Debug.Log("reconnect");
		TcpAgentClient.Instance.Connect(SysEnv.ipServerAddress, SysEnv.ipServerPort, OnConnectIPServer, true);
	}

	/// <summary>
	/// On success it keeps the client and stream for SendMessage and requests the user id for
	/// SysEnv.selectedSeverID; otherwise it goes back to onReConnect.
	/// </summary>
	protected void OnConnectIPServer(TcpAgentClient.StateConnect sc)
	{
		if (sc.client.Connected)
		{
			client = sc.client;
			streamToServer = sc.client.GetStream();
			Send_ID_PLAYER_GETID(SysEnv.selectedSeverID);
		}
		else
		{
			onReConnect();
		}
	}

	private void resetValue()
	{
		connectCount = 0;
		curTime = 0f;
	}

	private void gameOver()
	{
		StopAllCoroutines();
		Common.NetworkDisConnectBox("(302)");
	}

	/// <summary>
	/// The message body is opcode 3, then the channel id, the server id and the channel uuid
	/// string. It is sent behind an int that gives the body's byte count (built and sent by
	/// IPServerManager, which LoginManager's steps use too).
	/// </summary>
	private void Send_ID_PLAYER_GETID(uint id)
	{
		IPServerManager.Send_ID_PLAYER_GETID(id);
	}

	private void OnDestroy()
	{
		TcpAgentClient.Destroy();
	}

	/// <summary>
	/// RefreshList clears refreshList at its end, so each OnGetIPServerData leads to one rebuild
	/// here.
	/// </summary>
	private void Update()
	{
		if (refreshList)
		{
			initAreaList();
			OnClickButton1(null);
		}
	}

	/// <summary>
	/// Creates one toggle button per area under serverGrid, labels it with the area name and starts
	/// the one matching getAraeId as active. With an empty areaList nothing is created and button1
	/// gets no new handler.
	/// </summary>
	private void initAreaList()
	{
		int num = getAraeId();
		if (areaList != null && areaList.Count > 0)
		{
			for (int i = 0; i < areaList.Count; i++)
			{
				GameObject gameObject = Common.Instantiate(button1);
				IPServerArea iPServerArea = areaList[i];
				gameObject.name = iPServerArea.arid.ToString();
				UILabel label = gameObject.transform.Find("Label").GetComponent<UILabel>();
				UILabel labelSelect = gameObject.transform.Find("LabelSelect").GetComponent<UILabel>();
				if (label != null)
				{
					label.text = areaList[i].arnm;
					labelSelect.text = areaList[i].arnm;
				}
				Common.AddToParent(gameObject.transform, serverGrid.transform);
				UIEventListener.Get(gameObject).onClick = OnClickButton1;
				if (num == areaList[i].arid)
				{
					UIToggle component = gameObject.transform.GetComponent<UIToggle>();
					if (component != null)
					{
						component.startsActive = true;
					}
				}
			}
			UIEventListener.Get(button1).onClick = OnClickButton2;
			serverGrid.Reposition();
			serverTypeScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Reuses grid children by index, creating items for extra servers and destroying surplus ones.
	/// For example, 3 children and 5 servers reuse items 0 to 2 and create 3 and 4, while 5
	/// children and 3 servers destroy 3 and 4.
	/// </summary>
	private void RefreshList(List<IPServerData> servers)
	{
		List<Transform> childList = serverUIList.GetComponent<UIGrid>().GetChildList();
		for (int i = 0; i < servers.Count; i++)
		{
			IPServerData iPServerData = servers[i];
			GameObject gameObject = null;
			UIIPListItem uIIPListItem = null;
			if (i >= childList.Count)
			{
				gameObject = UIManager.Instance.CreateUI("UI/IPServer/UIIPServerData", false);
				gameObject.transform.parent = serverUIList.transform;
				gameObject.transform.localScale = UnityEngine.Vector3.one;
				gameObject.transform.localPosition = UnityEngine.Vector3.zero;
			}
			else
			{
				gameObject = childList[i].gameObject;
			}
			uIIPListItem = gameObject.GetComponent<UIIPListItem>();
			uIIPListItem.data = iPServerData;
			uIIPListItem.setTuiJian((uint)iPServerData.fg);
			// A connectable server is coloured by st: 1 green, 2 yellow, 3 red, 4 grey, and any
			// other st keeps the item's current colour. A server that is not connectable is grey.
			if (serverLines.ContainsKey(iPServerData.id))
			{
				if (serverLines[iPServerData.id].canConnect)
				{
					switch (iPServerData.st)
					{
					case 1:
						uIIPListItem.status.color = Color.green;
						break;
					case 2:
						uIIPListItem.status.color = Color.yellow;
						break;
					case 3:
						uIIPListItem.status.color = Color.red;
						break;
					case 4:
						uIIPListItem.status.color = Color.grey;
						break;
					}
				}
				else
				{
					uIIPListItem.status.color = Color.grey;
				}
			}
			uIIPListItem.serverName.text = iPServerData.name;
			UIEventListener.Get(gameObject).onClick = OnSelectServer;
		}
		// childList was taken before any item was destroyed, so these indexes still point at the
		// surplus items.
		for (int j = servers.Count; j < childList.Count; j++)
		{
			UnityEngine.Object.DestroyImmediate(childList[j].gameObject);
		}
		serverUIList.GetComponent<UIGrid>().enabled = true;
		serverUIList.GetComponent<UIGrid>().Reposition();
		scrollView.ResetPosition();
		refreshList = false;
	}

	/// <summary>
	/// Linear search in SysEnv.servers; an unknown id returns a default struct with id 0 and null
	/// strings.
	/// </summary>
	private IPServerData getServerData(int serverid)
	{
		IPServerData result = default(IPServerData);
		foreach (IPServerData server in SysEnv.servers)
		{
			if (serverid == server.id)
			{
				result = server;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the area whose id list holds the user's saved server, then the one holding
	/// SysEnv.serverID, and otherwise 0. Each list entry goes through int.Parse, so a non-numeric
	/// entry throws.
	/// </summary>
	private int getAraeId()
	{
		int result = 0;
		IPServerData userSaveServerInfo = SysEnv.getUserSaveServerInfo();
		foreach (IPServerArea area in areaList)
		{
			string[] list = area.list;
			foreach (string value in list)
			{
				if (userSaveServerInfo.id == int.Parse(value))
				{
					return area.arid;
				}
			}
		}
		if (result == 0)
		{
			foreach (IPServerArea area2 in areaList)
			{
				string[] list2 = area2.list;
				foreach (string value2 in list2)
				{
					if (SysEnv.serverID == int.Parse(value2))
					{
						return area2.arid;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The clicked object is not read, so both buttons redraw the full SysEnv.servers list.
	/// </summary>
	public void OnClickButton1(GameObject go = null)
	{
		RefreshList(SysEnv.servers);
	}

	public void OnClickButton2(GameObject go)
	{
		RefreshList(SysEnv.servers);
	}

	/// <summary>
	/// Newest first: time 200 sorts before time 100. Equal times return 0, and since List.Sort is
	/// not stable, their relative order may change.
	/// </summary>
	private static int CompareByTime(ServerJsonData left, ServerJsonData right)
	{
		if (left.time > right.time)
		{
			return -1;
		}
		if (left.time == right.time)
		{
			return 0;
		}
		return 1;
	}
}
