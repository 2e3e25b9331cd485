/*
 * Downloads files over HTTP into local paths, optionally unzips them, and reports progress,
 * completion or failure to callbacks. AddItem queues a RequestItem. Update, on the main thread,
 * starts one queued download per frame, and each download runs on a thread-pool thread that writes
 * the file and signals its stage through m_nState. Update polls that stage every frame, reports
 * progress about once a second from the growing file length, and retries a failed item up to
 * REFRESH_TIMES times. It removes finished or failed items after its loop.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System;
using System.Threading;

public class RequestObject : MonoBehaviour
{
    #region RequestState

    /// <summary>
    /// Holds the per-download resources: the open output file, the response and its stream, plus
    /// progress figures that Update derives from the file length.
    /// </summary>
    public class RequestState
    {
        // This class stores the State of the request.
        public StringBuilder m_requestData;
        public byte[] m_bufferRead;
        public HttpWebRequest m_request;
        public HttpWebResponse m_response;
        public Stream m_streamResponse;
        public FileStream m_FileStream;
        public long m_PreLength;
        public int m_buffetSize = 1024;

        /// <summary>
        /// Starts at 1, and Update replaces a zero reading with 1.
        /// </summary>
        public long m_CurSpeed = 1;

        public RequestState()
        {
            m_bufferRead = new byte[m_buffetSize];
            m_requestData = new StringBuilder("");
            m_request = null;
            m_streamResponse = null;
        }

        /// <summary>
        /// Each resource is closed only if still set and is then cleared, so a second call closes
        /// nothing.
        /// </summary>
        public void CleanData()
        {
            if (m_FileStream != null)
            {
                m_FileStream.Close();
            }
            m_FileStream = null;

            if (m_streamResponse != null)
            {
                m_streamResponse.Close();
            }
            m_streamResponse = null;

            if (m_response != null)
            {
                m_response.Close();
            }
            m_response = null;
        }

    }
    #endregion

    #region Class RequestItem

    /// <summary>
    /// One download: the target URL and file paths, the caller's callbacks, its RequestState, and
    /// the stage m_nState. The worker thread sets that stage (1 unzipping, 2 done, -1 failed, 0
    /// otherwise) and Update reads it.
    /// </summary>
    public class RequestItem
    {
        public GameObject m_Object;
        public RequestItemLoadFinish m_RequestItemLoadFinish;
        public RequestItemLoading m_RequestItemLoading;
        RequestItemError m_RequestItemError;
        RequestItemUnZip m_RequestItemUnZip;

        public string m_Url = string.Empty;
        public string m_strFilePath = string.Empty;
        public string m_strUnZipPath = string.Empty;

        /// <summary>
        /// Unscaled seconds since the last progress report.
        /// </summary>
        public float m_fTime;
        /// <summary>
        /// Counts progress reports; it is passed to the loading callback and incremented after each
        /// report.
        /// </summary>
        public int m_nIndex = 0;
        public RequestState m_RequestState;
        public int m_nState = 0;
        public int m_RefreshTimes = 0;
        public int REFRESH_TIMES = 3;
        /// <summary>
        /// Gates progress reports; a retry turns it off until the new file grows past the length
        /// last reported.
        /// </summary>
        public bool m_bIsRefreshLoading = true;

        public RequestItem(string url, string filePath, GameObject obj, RequestItemLoadFinish callbackFinsh, RequestItemError callbackError = null, RequestItemLoading callbacking = null, string unZipPath = "", RequestItemUnZip callbackUnZip = null)
        {
            // Prefixes the relative url with FileUtils.cdn and appends the current ticks and a
            // random int, so each RequestItem built for the same path gets a distinct query
            // string.
            this.m_Url = FileUtils.cdn + url + "?time="+DateTime.Now.Ticks+"&r="+UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            Debug.LogError(m_Url);
            this.m_Object = obj;
            this.m_RequestItemLoading = callbacking;
            this.m_RequestItemLoadFinish = callbackFinsh;
            this.m_RequestItemError = callbackError;
            this.m_RequestItemUnZip = callbackUnZip;
            this.m_RequestState = new RequestState();
            this.m_strFilePath = filePath;
            // Any existing file at the path is deleted and a fresh writable stream is opened here,
            // so constructing the item already creates an empty output file.
            FileUtils.DeleteFile(this.m_strFilePath);
            this.m_RequestState.m_FileStream = FileUtils.WriteFileReturnFile(this.m_strFilePath);
            this.m_strUnZipPath = unZipPath;
            m_bIsRefreshLoading = true;
        }

        public void RequestItemDownLoading()
        {
            if (m_RequestItemLoading != null)
            {
                m_RequestItemLoading(m_RequestState, m_Object, m_nIndex);
            }
        }

        public void RequestItemDownUnZip()
        {
            if (m_RequestItemUnZip != null)
            {
                m_RequestItemUnZip(m_Object);
            }
        }

        /// <summary>
        /// Calls the finish callback, then drops the object, callbacks and state so the item holds
        /// no references; Update removes it from its list in the same frame.
        /// </summary>
        public void RequestItemDownLoadFinish()
        {
            if (m_RequestItemLoadFinish != null)
            {
                m_RequestItemLoadFinish(m_RequestState, m_Object);
            }

            m_Object = null;
            m_RequestItemLoading = null;
            m_RequestItemLoadFinish = null;
            m_RequestItemError = null;
            m_RequestState = null;
        }

        /// <summary>
        /// Clears the same references as on finish, after calling the error callback.
        /// </summary>
        public void RequestItemDownLoadError()
        {
            if (m_RequestItemError != null)
            {
                m_RequestItemError(m_RequestState, m_Object);
            }

            m_Object = null;
            m_RequestItemLoading = null;
            m_RequestItemLoadFinish = null;
            m_RequestItemError = null;
            m_RequestState = null;
        }

        //异步加载资源
        public void AsyDownLoad()
        {
            // Resets the stage to 0 so a retried item is treated as running again.
            m_nState = 0;
            HttpWebRequest req = WebRequest.Create(m_Url) as HttpWebRequest;
			// Timeout is in milliseconds; the wait registered below aborts the request if no
			// response arrives within it.
			req.Timeout = 3000;
            req.Method = "GET";

            // Binds the local end of the connection to any address of the remote endpoint's
            // family, with port 0 so the system picks the port.
            req.ServicePoint.BindIPEndPointDelegate = delegate(ServicePoint servicePoint, IPEndPoint remoteEndPoint, int retryCount)
            {
                if (remoteEndPoint.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    // In this case, you need a IPv6 address
                    return new IPEndPoint(IPAddress.IPv6Any, 0);
                }
                else
                {
                    // In this case, you need a IPv4 address
                    return new IPEndPoint(IPAddress.Any, 0);
                }
            };

            IAsyncResult asyncResult = req.BeginGetResponse(new AsyncCallback(ResponseCallback), req);
            // The wait fires once. On timeout, Abort makes EndGetResponse in the callback throw,
            // which sends the download down the failure path.
            ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, (state, timedOut) => { if (timedOut) req.Abort(); }, null, req.Timeout, true);
        }

        //异步加载响应
        private void ResponseCallback(System.IAsyncResult result)
        {
            // Runs on a thread-pool thread, so it only writes the file and sets m_nState; Update
            // on the main thread invokes the callbacks.
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;

            m_RequestState.m_request = request;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result))
                {
                    m_RequestState.m_response = response;
                    byte[] bufferRead = new byte[1024];

                    using (Stream stream = response.GetResponseStream())
                    {
                        m_RequestState.m_streamResponse = stream;

                        // Copies the body in 1024-byte chunks and flushes each one, so the file
                        // length that Update reads reflects the bytes received so far.
                        int readCount = stream.Read(bufferRead, 0, bufferRead.Length);
 
                        while (readCount > 0)
                        {
                            m_RequestState.m_FileStream.Write(bufferRead, 0, readCount);
                            m_RequestState.m_FileStream.Flush();
                            readCount = stream.Read(bufferRead, 0, bufferRead.Length);
                        }
                    }
                    // Closes the output file before unzipping, so the archive is complete on disk.
                    m_RequestState.CleanData();

                    // Stage 1 lets Update fire the unzip callback while UnZip runs on this thread;
                    // stage 2 is set once UnZip returns.
                    if (!m_strUnZipPath.Equals(string.Empty))
                    {
                        m_nState = 1;
                        float time;
                        ZipManager.UnZip(m_strFilePath, m_strUnZipPath,"",true,out time);
                    }
                    m_nState = 2;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one caused by an abort after timeout, is logged, the
                // resources are closed, and stage -1 hands the item to Update's retry logic.
                NetLog.GetInstance().PostLog("语音下载失败：" + ex.ToString());
                Debug.LogError(ex.ToString());
                m_RequestState.CleanData();
                m_nState = -1;
            }
        }

        public delegate void RequestItemLoadFinish(RequestState state, GameObject obj);
        public delegate void RequestItemLoading(RequestState state, GameObject obj, int index);
        public delegate void RequestItemError(RequestState state, GameObject obj);
        public delegate void RequestItemUnZip(GameObject obj);
    }
    #endregion

    static RequestObject m_instance;
    List<RequestItem> m_RequestItemList = new List<RequestItem>();
    List<RequestItem> m_TmpRequestItemList = new List<RequestItem>();
    /// <summary>
    /// Index of the next item in m_RequestItemList to start. Items before it are already started,
    /// and RemoveItem lowers it as started items leave the list.
    /// </summary>
    int m_CurDownLoadNum;

    //========================================================
    public static RequestObject Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Created on first access together with a PreLoaded component; OnDestroy clears
                // the static field, so the next access creates a new object.
                GameObject tmpObj = new GameObject("RequestObject");
                m_instance =tmpObj.AddComponent<RequestObject>();
                tmpObj.AddComponent<PreLoaded>();
            }
            return m_instance;
        }
    }

    void OnDestroy()
    {
        m_instance = null;
    }

    /// <summary>
    /// url必须是相对资源服务器的相对路径
    /// </summary>
    public void AddItem(string url, string filePath,GameObject obj, RequestItem.RequestItemLoadFinish callbackFinsh, RequestItem.RequestItemError callbackError = null, RequestItem.RequestItemLoading callbacking = null, string unZipPath = "", RequestItem.RequestItemUnZip callbackUnZip = null)
    {
        // An empty url is ignored; a null url would throw a NullReferenceException here.
        if (url.Equals(string.Empty))
        {
            return;
        }
        RequestItem item = new RequestItem(url, filePath, obj, callbackFinsh, callbackError, callbacking, unZipPath, callbackUnZip);
        if (m_RequestItemList.Contains(item))
        {
            m_RequestItemList.Remove(item);
        }
        m_RequestItemList.Add(item);
    }

    void Update()
    {
        // Starts at most one new download per frame. Example: three items added at once start over
        // three consecutive frames.
        if (m_CurDownLoadNum < m_RequestItemList.Count)
        {
            m_RequestItemList[m_CurDownLoadNum].AsyDownLoad();
            m_CurDownLoadNum++;
        }

        foreach (RequestItem item in m_RequestItemList)
        {
            // Items with no finish callback are passed over, so neither progress nor stage is
            // handled for them.
            if (item.m_RequestItemLoadFinish == null)
            {
                continue;
            }

            item.m_fTime += Time.unscaledDeltaTime;
            // 1 秒刷新一下进度条,用文件大小判断下载没下载完
            if (item.m_RequestState != null && item.m_RequestState.m_FileStream != null && item.m_RefreshTimes > 0 && item.m_RequestState.m_PreLength < item.m_RequestState.m_FileStream.Length && !item.m_bIsRefreshLoading)
            {
                // After a retry, progress reports resume only once the new file is longer than the
                // length last reported.
                item.m_bIsRefreshLoading = true;
            }
            // Reports about once a second. m_fTime keeps growing while reports are held back, so
            // the first report after they resume comes on the next frame.
            if (item.m_RequestState != null && item.m_fTime >= 1 && item.m_RequestState.m_FileStream != null && item.m_bIsRefreshLoading)
            {
                //计算速度 B/s。
                item.m_RequestState.m_CurSpeed = item.m_RequestState.m_FileStream.Length - item.m_RequestState.m_PreLength;
                // The speed is the number of bytes written since the last report. Example: a
                // length of 2048 followed by 5120 gives 3072. A zero reading becomes 1.
                if (item.m_RequestState.m_CurSpeed == 0)
                {
                    item.m_RequestState.m_CurSpeed = 1;
                }
                item.m_RequestState.m_PreLength = item.m_RequestState.m_FileStream.Length;
                item.m_fTime = 0;
                item.RequestItemDownLoading();
                item.m_nIndex++;
            }


            // Stage 1 means the worker is unzipping. The unzip callback fires, and the stage drops
            // back to 0 only if it is still 1, so a 2 written meanwhile by the worker thread is
            // kept.
            if (item.m_nState == 1)
            {
                item.m_RequestItemLoading = null;
                item.RequestItemDownUnZip();
                Interlocked.CompareExchange(ref item.m_nState, 0, 1);
            }
            else if (item.m_nState == 2)
            {
                // Stage 2: progress callbacks stop, and the item is queued for removal after the
                // loop, because removing from m_RequestItemList inside this foreach would throw.
                // The finish callback then runs.
                item.m_RequestItemLoading = null;
                m_TmpRequestItemList.Add(item);
                item.RequestItemDownLoadFinish();

            }
            else if (item.m_nState == -1)
            {
                // A failed item is retried while m_RefreshTimes is below REFRESH_TIMES (3 by
                // default), so it is attempted up to four times in all before the error callback
                // runs.
                if (item.m_RefreshTimes < item.REFRESH_TIMES)
                {
                    //重新下资源
                    item.m_nState = 0;
                    // Setting the stage to 0 just above keeps later frames from starting another
                    // retry while this coroutine waits.
                    StartCoroutine(StartAsyDownLoad(item));
                    Debug.Log("重新下载 item.m_RefreshTimes==" + item.m_RefreshTimes);
                }
                else
                {
                    item.m_RequestItemLoading = null;
                    m_TmpRequestItemList.Add(item);
                    item.RequestItemDownLoadError();
                }
            }
        }

        // Deferred removal; each removal also moves m_CurDownLoadNum back by one.
        foreach (RequestItem item in m_TmpRequestItemList)
        {
            RemoveItem(item);
        }
        m_TmpRequestItemList.Clear();
    }

    /// <summary>
    /// Waits for the end of the frame, counts the retry, pauses progress reports, replaces the
    /// partial file with a new empty one and requests again. m_PreLength keeps the failed attempt's
    /// length, so reports resume once the new file passes it. Example: if the attempt failed at
    /// 4096 bytes, reports resume above 4096.
    /// </summary>
    public IEnumerator StartAsyDownLoad(RequestItem item)
    {
        yield return new WaitForEndOfFrame();
        item.m_RefreshTimes++;
        item.m_bIsRefreshLoading = false;
        FileUtils.DeleteFile(item.m_strFilePath);

        item.m_RequestState.m_FileStream = FileUtils.WriteFileReturnFile(item.m_strFilePath);
        item.AsyDownLoad();
    }

    /// <summary>
    /// Removing a started item shifts later items down one place, so the start index moves back one
    /// to stay on the next unstarted item. Example: with three items all started (index 3),
    /// removing one leaves two items and index 2. The index is clamped at 0.
    /// </summary>
    public void RemoveItem(RequestItem item)
    {
        if (m_RequestItemList.Contains(item))
        {
            m_RequestItemList.Remove(item);
            m_CurDownLoadNum--;
            if (m_CurDownLoadNum < 0)
            {
                m_CurDownLoadNum = 0;
            }
        }
    }

    /// <summary>
    /// Returns true when some queued item holds obj, but false when an item in m_TmpRequestItemList
    /// holds it; that list is emptied at the end of each Update.
    /// </summary>
    public bool IsExistObject(GameObject obj)
    {
        bool bIsExist=false;
        foreach (RequestItem item in m_RequestItemList)
        {
            if (item.m_Object == obj)
            {
                bIsExist = true;
                break;
            }
        }

        foreach (RequestItem item in m_TmpRequestItemList)
        {
            if (item.m_Object == obj)
            {
                bIsExist = false;
                break;
            }
        }

        return bIsExist;
    }
}
