/*
 * Sends an auth code to the IP server on a fixed port and waits for the reply that ends the step.
 * Start shows a loading screen and calls Connect, which connects synchronously. OnConnect sets
 * stream timeouts, and Send_AuthCode_to_server writes the framed code and starts the Recv
 * coroutine. TCPReadCallBack passes each received chunk to OnGetData, which sets isOK when the
 * JSON field m is 7; Update then hides the loading screen, closes the client and destroys this
 * object.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using RakNet;

public class UIIPServerForSDK : UnityEngine.MonoBehaviour
{
	internal class StateObject
	{
		public const int BufferSize = 1024;

		public TcpClient client;

		public int totalBytesRead;

		public byte[] buffer = new byte[1024];
	}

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

		public uint GetDataLength()
		{
			return bs.GetNumberOfBytesUsed();
		}
	}

	private bool connected;

	public static UIIPServerForSDK Instance;

	public bool isOK;

	private StateObject state = new StateObject();

	private string ipAuthCode = string.Empty;

	/// <summary>
	/// Sent by the connection that Start opens, so its value at Start is what the server receives.
	/// </summary>
	public string authCode = string.Empty;

	private TcpClient client;

	private NetworkStream streamToServer;

	/// <summary>
	/// Set before BeginRead and cleared when data arrives or BeginRead throws. It is volatile
	/// because the read callback runs off the main thread while Recv polls it each frame.
	/// </summary>
	private volatile bool reading;

	/// <summary>
	/// Errors are logged and not rethrown, and the BitStream is not handed back to BitStreamPool
	/// here.
	/// </summary>
	public void SendMessage(IPPackage msg)
	{
		try
		{
			streamToServer.Write(msg.GetData(), 0, (int)msg.GetDataLength());
			streamToServer.Flush();
		}
		catch (Exception ex)
		{
			Util.LogError(ex.ToString());
		}
	}

	/// <summary>
	/// Blocking read of up to 1024 bytes, passed to OnGetData as a copy trimmed to the count read.
	/// </summary>
	private void Read(TcpClient tcp)
	{
		NetworkStream stream = tcp.GetStream();
		byte[] array = new byte[1024];
		int num = stream.Read(array, 0, array.Length);
		byte[] array2 = new byte[num];
		Array.Copy(array, 0, array2, 0, num);
		OnGetData(array2);
	}

	/// <summary>
	/// This is called from Recv on frames where no earlier read is still pending.
	/// </summary>
	private void AsyncRead(TcpClient sock)
	{
		state.client = sock;
		NetworkStream stream = sock.GetStream();
		stream.ReadTimeout = 5;
		if (!stream.CanRead)
		{
			return;
		}
		try
		{
			reading = true;
			IAsyncResult asyncResult = stream.BeginRead(state.buffer, 0, 1024, TCPReadCallBack, state);
		}
		catch (Exception ex)
		{
			reading = false;
			Util.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Runs on a thread-pool thread. A positive count is copied out, reading is cleared so Recv
	/// starts the next read, and OnGetData runs on this thread. A zero count means the peer closed
	/// the connection: the stream is closed and reading stays true, so Recv starts no more reads.
	/// </summary>
	private void TCPReadCallBack(IAsyncResult ar)
	{
		StateObject stateObject = (StateObject)ar.AsyncState;
		if (stateObject.client == null || !stateObject.client.Connected)
		{
			Util.Log("error");
			return;
		}
		NetworkStream stream = stateObject.client.GetStream();
		int num = stream.EndRead(ar);
		stateObject.totalBytesRead += num;
		if (num > 0)
		{
			byte[] array = new byte[num];
			Array.Copy(stateObject.buffer, 0, array, 0, num);
			reading = false;
			OnGetData(array);
			return;
		}
		stream.Close();
		stream = null;
		stateObject = null;
	}

	/// <summary>
	/// Skips the 4-byte length prefix and parses the rest as UTF-8 JSON; only m == 7 has an effect,
	/// setting isOK for Update.
	/// </summary>
	private void OnGetData(byte[] data)
	{
		UnityEngine.Debug.Log("[UIIPserverForSDK::OnGetData]  1" + data.Length);
		string str = Encoding.UTF8.GetString(data, 4, data.Length - 4);
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(str));
		int num = int.Parse(jsonData["m"].ToString());
		UnityEngine.Debug.Log("[UIIPserverForSDK::OnGetData] : " + str + "," + num);
		int num2 = num;
		int num3 = num2;
		if (num3 == 7)
		{
			string text = jsonData["su"].ToString();
			string text2 = jsonData["at"].ToString();
			string text3 = jsonData["si"].ToString();
			string text4 = jsonData["sn"].ToString();
			isOK = true;
		}
	}

	private void Start()
	{
		Common.ShowLoading(10f);
		if (Instance == null)
		{
			Instance = this;
		}
		Connect();
	}

	public void Awake()
	{
	}

	/// <summary>
	/// Connects synchronously to port 9995 on SysEnv.ipServerAddress. Any exception hides the
	/// loading screen and shows a box whose OK button loads the Launcher scene.
	/// </summary>
	private void Connect()
	{
		TcpClient tcpClient = new TcpClient();
		tcpClient.ReceiveTimeout = 5;
		try
		{
			tcpClient.Connect(SysEnv.ipServerAddress, 9995);
			OnConnect(tcpClient);
		}
		catch (Exception)
		{
			Common.HideLoading();
			UIMessageBox.Show(Common.Localized("网络断开(501)"), delegate
			{
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Launcher");
			}, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
		}
	}

	private IEnumerator Recv()
	{
		while (true)
		{
			if (!reading)
			{
				AsyncRead(client);
			}
			yield return null;
		}
	}

	private void OnConnect(TcpClient tcp)
	{
		client = tcp;
		if (client.Connected)
		{
			streamToServer = client.GetStream();
			streamToServer.ReadTimeout = 10000;
			streamToServer.WriteTimeout = 10000;
			Send_AuthCode_to_server(authCode);
		}
	}

	/// <summary>
	/// Finishes an asynchronous connect, keeping the stream only when the socket reports connected,
	/// and logs a SocketException from EndConnect.
	/// </summary>
	private void ConnectCallback(IAsyncResult ar)
	{
		client = (TcpClient)ar.AsyncState;
		try
		{
			if (client.Connected)
			{
				streamToServer = client.GetStream();
				client.EndConnect(ar);
			}
			else
			{
				client.EndConnect(ar);
			}
		}
		catch (SocketException ex)
		{
			Util.LogError(ex.ToString());
		}
	}

	/// <summary>
	/// The frame is an int length, then byte 7, byte 1 and the code string as the BitStream writes
	/// it. The length is 2 plus the code length plus 2, so an 8-character code gives 12.
	/// </summary>
	public void Send_AuthCode_to_server(string authCode)
	{
		ipAuthCode = authCode;
		IPPackage iPPackage = new IPPackage();
		iPPackage.GetBitStream().Write(2 + authCode.Length + 2);
		iPPackage.GetBitStream().Write((byte)7);
		iPPackage.GetBitStream().Write((byte)1);
		iPPackage.GetBitStream().Write(authCode);
		SendMessage(iPPackage);
		StartCoroutine(Recv());
	}

	private void OnDestroy()
	{
	}

	private void GC()
	{
		Common.HideLoading();
		if (client != null)
		{
			client.Close();
		}
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	/// <summary>
	/// GC runs here on the main thread because Unity objects and the loading screen must be touched
	/// there; isOK is cleared afterwards.
	/// </summary>
	private void Update()
	{
		if (isOK)
		{
			GC();
			isOK = false;
		}
	}
}
