/*
 * Queues file downloads from the base address in FileUtils.cdn, writes each body to a local file,
 * can unzip it, and reports progress, completion or failure through the callbacks each item
 * carries. AddItem builds a RequestItem and appends it to the list; building the item at once
 * replaces the target file with a freshly opened stream. Update on the lazily created singleton
 * starts at most one queued item per frame, then polls each live item's m_nState, which the item's
 * DownLoadZip coroutine sets. Failed items are retried up to REFRESH_TIMES times. Finished or
 * failed items get their callback and are removed after the loop, so the list is not changed while
 * it is being walked.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System;


public class RequestObjectTmp : MonoBehaviour
{
    /// <summary>
    /// Set by the Instance getter and cleared in OnDestroy.
    /// </summary>
    private static RequestObjectTmp m_instance;
    /// <summary>
    /// Index of the next item to start; items below it have been started. Update removes only items
    /// that finished or failed, and those were started earlier in list order, so RemoveItem lowers
    /// this by one to keep it on the same unstarted item.
    /// </summary>
    private int m_CurDownLoadNum = 0;                                           //当前下载数
    private List<RequestItem> m_RequestItemList = new List<RequestItem>();      //所有正在下载列表
    /// <summary>
    /// Items that finished or failed during the current Update pass; they are removed after the
    /// loop, and the list is cleared before Update returns.
    /// </summary>
    private List<RequestItem> m_TmpRequestItemList = new List<RequestItem>();   //临时下载完成列表
    #region 属性
    public static RequestObjectTmp Instance
    {
        // The host GameObject is built on first access, so any caller that touches Instance
        // creates the downloader and its PreLoaded component.
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("RequestObjectTmp");
                m_instance = go.AddComponent<RequestObjectTmp>();
				go.AddComponent<PreLoaded>();
            }
            return m_instance;
        }
    }
    #endregion

    #region 函数
    void OnDestroy()
    {
        // Lets the next Instance access build a new host instead of returning the destroyed one.
        m_instance = null;
    }

    public class RequestState
    {
        public StringBuilder m_requestData;
        public byte[] m_bufferRead;
        public int m_buffetSize = 1024;
        public System.Net.HttpWebRequest m_request;
        public System.Net.HttpWebResponse m_response;
        public Stream m_streamResponse;
        public FileStream m_FileStream;
        public long m_PreLength;
        public int m_nFileLangth;
        public long m_CurSpeed = 1;// 传输速度
        public RequestState()
        {
            m_bufferRead = new byte[m_buffetSize];
            m_requestData = new StringBuilder(string.Empty);
            m_request = null;
            m_streamResponse = null;
        }
        //关闭连接
        public void CleanData()
        {
            // Each handle is closed and then set to null, so a second CleanData call, which the
            // error path in DownLoadZip makes, finds nothing left to close.
            if (m_FileStream != null)
                m_FileStream.Close();
            m_FileStream = null;
            if (m_streamResponse != null)
                m_streamResponse.Close();
            m_streamResponse = null;
            if (m_response != null)
                m_response.Close();
            m_response = null;
        }
    }

    public class RequestItem
    {
        public delegate void RequestItemError(RequestState state, GameObject obj);
        public delegate void RequestItemLoadFinish(RequestState state, GameObject obj);
        public delegate void RequestItemLoading(RequestState state, GameObject obj, int index);
        public delegate void RequestItemUnZip(GameObject obj);

        public GameObject m_Object;
        public RequestItemLoadFinish m_RequestItemLoadFinish;
        public RequestItemLoading m_RequestItemLoading;
        private RequestItemError m_RequestItemError;
        private RequestItemUnZip m_RequestItemUnZip;
        public float m_fTime;
        public int m_nIndex;
        public RequestState m_RequestState;
        /// <summary>
        /// 0 means downloading or idle; Update acts on 1, 2 and -1 and puts a retried item back to
        /// 0.
        /// </summary>
        public int m_nState;                                    //1 解压缩 2 下载完成 -1 下载错误
        /// <summary>
        /// Retries used so far. After the third retry, the next error ends the item with the error
        /// callback, so an item is tried at most four times.
        /// </summary>
        public int m_RefreshTimes;
        public WWW m_CurWWW;
        public string m_Url = string.Empty;
        public string m_strFilePath = string.Empty;
        public string m_strUnZipPath = string.Empty;
        public int REFRESH_TIMES = 3;
        /// <summary>
        /// Enables the timed progress ticks; StartAsyDownLoad turns them off, so a retried item
        /// reports no further progress.
        /// </summary>
        public bool m_bIsRefreshLoading = true;

        public RequestItem(string url, string filePath, GameObject obj, RequestItemLoadFinish callbackFinsh, RequestItemError callbackError = null, RequestItemLoading callbacking = null, string unZipPath = "", RequestItemUnZip callbackUnZip = null)
        {
            // The tick count and a random int are added as query parameters, so two requests for
            // the same file get different URLs.
            m_Url = string.Concat(new object[] { FileUtils.cdn, url, "?time=", DateTime.Now.Ticks, "&r=", UnityEngine.Random.Range(int.MinValue, int.MaxValue) });
            Debug.LogError(m_Url);
            m_Object = obj;
            m_RequestItemLoading = callbacking;
            m_RequestItemLoadFinish = callbackFinsh;
            m_RequestItemError = callbackError;
            m_RequestItemUnZip = callbackUnZip;
            m_RequestState = new RequestState();
            m_strFilePath = filePath;
            // The target file is deleted and reopened for writing here, at queue time, not when
            // the download starts; the stream stays in m_RequestState until CleanData closes it.
            FileUtils.DeleteFile(m_strFilePath);
            m_RequestState.m_FileStream = FileUtils.WriteFileReturnFile(m_strFilePath);
            m_strUnZipPath = unZipPath;
            m_bIsRefreshLoading = true;
        }

        //下载中
        public void RequestItemDownLoading()
        {
            if (m_RequestItemLoading != null)
                m_RequestItemLoading(m_RequestState, m_Object, m_nIndex);
        }

        //解压缩
        public void RequestItemDownUnZip()
        {
            if (m_RequestItemUnZip != null)
                m_RequestItemUnZip(m_Object);
        }

        //下载完成
        public void RequestItemDownLoadFinish()
        {
            // After the callback every reference is dropped; the null m_RequestItemLoadFinish
            // makes Update skip this item from then on.
            if (m_RequestItemLoadFinish != null)
                m_RequestItemLoadFinish(m_RequestState, m_Object);
            m_Object = null;
            m_RequestItemLoading = null;
            m_RequestItemLoadFinish = null;
            m_RequestItemError = null;
            m_RequestState = null;
        }

        //下载错误
        public void RequestItemDownLoadError()
        {
            if (m_RequestItemError != null)
                m_RequestItemError(m_RequestState, m_Object);
            // Same clearing as on finish, so a failed item is also skipped by Update.
            m_Object = null;
            m_RequestItemLoading = null;
            m_RequestItemLoadFinish = null;
            m_RequestItemError = null;
            m_RequestState = null;
        }

        public void AsyDownLoad()
        {
            // Resets the state and the progress byte count for a fresh attempt; the coroutine runs
            // on the singleton because RequestItem is not a MonoBehaviour.
            m_nState = 0;
            m_RequestState.m_nFileLangth = 0;
            RequestObjectTmp.Instance.StartCoroutine(DownLoadZip());
        }

        /// <summary>
        /// Fetches the whole body through WWW, writes it to the open file, then unzips it when
        /// m_strUnZipPath is set. It only sets m_nState; Update reads that state and fires the
        /// callbacks.
        /// </summary>
        public IEnumerator DownLoadZip()
        {
            WWW www = new WWW(m_Url);
            // A non-null m_CurWWW tells Update that a transfer is in flight, which gates the
            // progress ticks.
            m_CurWWW = www;
            float timeStart = Time.time;
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                m_RequestState.CleanData();
                m_nState = -1;
            }
            // After an error the stream has already been closed and set to null, so this write
            // throws, and the catch keeps m_nState at -1.
            try
            {
                m_RequestState.m_FileStream.Write(www.bytes, 0, www.bytes.Length);
                m_RequestState.m_FileStream.Flush();
                m_RequestState.CleanData();
            }
            catch (Exception ex)
            {
                Util.LogError(ex.ToString());
                m_RequestState.CleanData();
                m_nState = -1;
            }
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                // ZipManager.UnZip is an ordinary call inside the coroutine, so the item is marked
                // 2 only after it returns.
                if (!m_strUnZipPath.Equals(string.Empty))
                {
                    m_nState = 1;
                    float fPre;
                    ZipManager.UnZip(m_strFilePath, m_strUnZipPath, string.Empty, true, out fPre);
                }
                m_nState = 2;
            }
            m_CurWWW = null;
        }
    }

    //添加下载 obj可为空
    public void AddItem(string url, string filePath, GameObject obj, RequestItem.RequestItemLoadFinish callbackFinsh, RequestItem.RequestItemError callbackError = null,RequestItem.RequestItemLoading callbacking=null,string unZipPath="",RequestItem.RequestItemUnZip callbackUnZip=null)
    {
        // An empty URL queues nothing, and no callback fires.
        if(url.Equals(string.Empty))
        {
            return;
        }
        RequestItem item = new RequestItem(url, filePath, obj, callbackFinsh, callbackError, callbacking, unZipPath,callbackUnZip);
        if (m_RequestItemList.Contains(item))
        {
            m_RequestItemList.Remove(item);
        }
        // New items go to the end, so they start after every earlier queued item.
        m_RequestItemList.Add(item);
    }

    void Update()
    {
        // Starts at most one new download per frame; for example, three items queued together
        // start on three successive frames.
        if (m_CurDownLoadNum < m_RequestItemList.Count)
        {
            m_RequestItemList[m_CurDownLoadNum].AsyDownLoad();
            m_CurDownLoadNum++;
        }
        foreach (RequestItem item in m_RequestItemList)
        {
            if (item.m_RequestItemLoadFinish == null)
                continue;
            item.m_fTime += Time.unscaledDeltaTime;
            //进度条
            if (item.m_RequestState != null && item.m_fTime >= 1.0f && !ReferenceEquals(item.m_CurWWW, null) && item.m_bIsRefreshLoading)
            {
                // Progress is counted by time, not measured. Each full second of unscaled time
                // adds 1048576 to m_nFileLangth and fires the loading callback with m_nIndex, so
                // after three ticks the callback has seen indices 0, 1 and 2, and m_nFileLangth is
                // 3145728.
                item.m_RequestState.m_CurSpeed = 1024*1024;
                item.m_RequestState.m_nFileLangth +=(int) item.m_RequestState.m_CurSpeed;
                item.m_fTime = 0;
                item.RequestItemDownLoading();
                item.m_nIndex++;
            }
            //解压缩
            if (item.m_nState == 1)
            {
                // Dropping the loading callback stops progress reports once unzipping begins;
                // setting the state back to 0 keeps the unzip callback from firing again.
                item.m_RequestItemLoading = null;
                item.RequestItemDownUnZip();
                item.m_nState = 0;
            }
                //下载完成
            else if (item.m_nState == 2)
            {
                item.m_RequestItemLoading = null;
                // Queued for removal rather than removed now, because the list is being
                // enumerated.
                m_TmpRequestItemList.Add(item);
                item.RequestItemDownLoadFinish();
            }
                //下载错误
            else if(item.m_nState==-1)
            {
                if (item.m_RefreshTimes < item.REFRESH_TIMES)
                {
                    // Reset to 0 at once so that later frames don't start a second retry before
                    // this one runs.
                    item.m_nState = 0;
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
        foreach (RequestItem item in m_TmpRequestItemList)
        {
            RemoveItem(item);
        }
        m_TmpRequestItemList.Clear();
    }

    /// <summary>
    /// Runs a retry at the end of the frame: it counts the attempt, stops progress ticks, and
    /// recreates the target file, whose old stream CleanData closed. Then it restarts the download.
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

    //移除item
    public void RemoveItem(RequestItem item)
    {
        // Only a listed item lowers the start index; the floor at 0 keeps a removal from pushing
        // the index below zero.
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

    //判断该obj是否正在下载中
    public bool IsExistObject(GameObject obj)
    {
        // True only when obj belongs to an item still in the main list and to none of this frame's
        // finished or failed items. Items whose callbacks have run have m_Object set to null, so
        // they no longer match a non-null obj.
        bool bFlag = false;
        foreach (RequestItem item in m_RequestItemList)
        {
            if (item.m_Object == obj)
            {
                bFlag = true;
                break;
            }
        }
        foreach (RequestItem item in m_TmpRequestItemList)
        {
            if (item.m_Object == obj)
            {
                bFlag = false;
                break;
            }
        }
        return bFlag;
    }

    #endregion
}
