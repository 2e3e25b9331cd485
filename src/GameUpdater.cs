using System.Collections;
using System.Collections.Generic;
using System.IO;
using DortaLix;
using UnityEngine;

/// <summary>
/// The resource updater of the Launcher scene (a child of Initialize). When Initialize shows it,
/// it runs LoginManager's update stage, whose steps are the Do* methods below; each step ends by
/// firing the HotFix_* event LoginManager waits for, and the last one, StartGame, calls
/// onFinishUpdate.
/// The remote side is the download server FileUtils.cdn names: its "version" file
/// ({"version": n, "auditing": bool}), its "files" list ("path hash" lines) and the files under it.
/// Nothing in the game sets FileUtils.cdn, so the check is local: the version in use (Version) is
/// its own newest, and nothing is downloaded.
/// </summary>
public class GameUpdater : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize: what runs once the update is done (loading the Login scene).
    /// </summary>
    public static System.Action onFinishUpdate;

    /// <summary>
    /// Set by DoCompareVersion: the download server has a newer version whose file list was read.
    /// </summary>
    public static bool needUpdateRes;

    /// <summary>
    /// Set by DoUpdateRes: the files of the newer version that differ from the ones in use; they
    /// leave the list as they are downloaded.
    /// </summary>
    public static List<string> updates = new List<string>();

    /// <summary>
    /// The version file says this version is under the store's review.
    /// </summary>
    public static bool isAuditing;

    private static GameUpdater instance;
    private static int localVersion;
    private static int remoteVersion;
    private static string remoteVersionText;
    private static AssetManifest remoteManifest;
    private static int downloadCount;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LoginManager.GetInstance().Active(LoginManager.Step.update);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public static void Log(string s)
    {
        Debug.Log("[GameUpdater] " + s);
    }

    /// <summary>
    /// The first start of a build (no version kept in the persistent folder, or an older one than
    /// the build ships): files downloaded for an older version are dropped, and the build's version
    /// file and file list become the ones in use.
    /// </summary>
    public static void DetectFirstStart()
    {
        string shipped = Version.LoadShipped();
        int shippedVersion = Version.Parse(shipped);
        string kept = string.Empty;
        FileUtils.ReadFileInPersistent(Version.FileName, ref kept);
        if (string.IsNullOrEmpty(kept) || Version.Parse(kept) < shippedVersion)
        {
            string keptFiles = string.Empty;
            FileUtils.ReadFileInPersistent(AssetManifest.FileName, ref keptFiles);
            foreach (string path in AssetManifest.Parse(keptFiles).files.Keys)
            {
                FileUtils.DeleteFile(Path.Combine(Application.persistentDataPath, path));
            }
            FileUtils.WriteFileInPersistent(Version.FileName, string.IsNullOrEmpty(shipped) ? "{\"version\":0}" : shipped);
            FileUtils.WriteFileInPersistent(AssetManifest.FileName, AssetManifest.LoadShipped());
            Log("first start of resource version " + shippedVersion);
        }
        Fire(GameEventType.HotFix_FirstStartDone);
    }

    /// <summary>
    /// Reads the version in use and the download server's one (the same when there is none or it
    /// cannot be reached), then fires HotFix_VersionDownloaded.
    /// </summary>
    public static void DoCheckVersion()
    {
        Run(CheckVersion());
    }

    static IEnumerator CheckVersion()
    {
        string text = Version.LoadText();
        localVersion = Version.Parse(text);
        remoteVersion = localVersion;
        remoteVersionText = text;
        if (string.IsNullOrEmpty(FileUtils.cdn))
        {
            Log("no download server: resource version " + localVersion + " is checked locally");
            yield return null;
        }
        else
        {
            WWW www = new WWW(FileUtils.cdn + Version.FileName);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                remoteVersionText = www.text;
                remoteVersion = Version.Parse(remoteVersionText);
            }
            else
            {
                Log("version check failed (" + www.error + "); going on with version " + localVersion);
            }
        }
        isAuditing = Version.ParseAuditing(remoteVersionText);
        Fire(GameEventType.HotFix_VersionDownloaded);
    }

    /// <summary>
    /// Up to date: fires HotFix_CompareVersion. A newer version on the server: reads its file list
    /// (needUpdateRes when read) and fires HotFix_CheckMDDone.
    /// </summary>
    public static void DoCompareVersion()
    {
        Run(CompareVersion());
    }

    static IEnumerator CompareVersion()
    {
        needUpdateRes = false;
        if (remoteVersion <= localVersion)
        {
            Log("resource version " + localVersion + " is up to date");
            yield return null;
            Fire(GameEventType.HotFix_CompareVersion);
            yield break;
        }
        WWW www = new WWW(FileUtils.cdn + AssetManifest.FileName);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            remoteManifest = AssetManifest.Parse(www.text);
            needUpdateRes = true;
        }
        else
        {
            Log("file list of version " + remoteVersion + " not read (" + www.error + ")");
        }
        Fire(GameEventType.HotFix_CheckMDDone);
    }

    /// <summary>
    /// Lists the files of the new version that differ from the ones in use. With none, the new
    /// version is taken at once; otherwise the player is asked before the download, and
    /// HotFix_CompareResDone is fired once they agree (declining quits).
    /// </summary>
    public static void DoUpdateRes()
    {
        AssetManifest local = ABsManager.m_AssetBundleManifest != null ? ABsManager.m_AssetBundleManifest : AssetManifest.Init();
        updates.Clear();
        updates.AddRange(local.Changed(remoteManifest));
        downloadCount = updates.Count;
        Log(updates.Count + " files changed in version " + remoteVersion);
        if (updates.Count == 0 || UIMessageBoxHelper.onShow2 == null)
        {
            if (updates.Count == 0)
            {
                SaveNewVersion();
            }
            Fire(GameEventType.HotFix_CompareResDone);
            return;
        }
        string msg = string.Format(Common.Localized("有{0}个资源文件需要更新"), updates.Count);
        UIMessageBoxHelper.onShow2("发现新版本", msg, () => Fire(GameEventType.HotFix_CompareResDone), Application.Quit);
    }

    /// <summary>
    /// Downloads the files in updates into the persistent folder, showing the progress, then keeps
    /// the new version and file list and fires HotFix_DownloadUpdatedDone. A failed file stops the
    /// download; the player may try again, which goes on with the files still missing.
    /// </summary>
    public static void DownLoadUpdatedFiles()
    {
        Run(DownloadFiles());
    }

    static IEnumerator DownloadFiles()
    {
        if (UILoadingHelper.onStart != null)
        {
            UILoadingHelper.onStart(1f, null);
        }
        while (updates.Count > 0)
        {
            string path = updates[0];
            WWW www = new WWW(FileUtils.cdn + path);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Log("download of " + path + " failed: " + www.error);
                if (UIMessageBoxHelper.onShow3 != null)
                {
                    UIMessageBoxHelper.onShow3("下载更新失败,请重试", DownLoadUpdatedFiles);
                }
                yield break;
            }
            byte[] bytes = www.bytes;
            FileUtils.WriteFileInPersistent(path, bytes, false, 0, bytes.Length);
            updates.RemoveAt(0);
            if (UILoadingHelper.onSetProgress != null && downloadCount > 0)
            {
                UILoadingHelper.onSetProgress((downloadCount - updates.Count) / (float)downloadCount);
            }
        }
        SaveNewVersion();
        Fire(GameEventType.HotFix_DownloadUpdatedDone);
    }

    /// <summary>
    /// The last step: calls onFinishUpdate, waiting for Initialize to set it if it has not yet.
    /// </summary>
    public static void StartGame()
    {
        Run(EnterGame());
    }

    static IEnumerator EnterGame()
    {
        while (onFinishUpdate == null)
        {
            yield return null;
        }
        Log("update done; resource version " + Version.LoadVersion());
        onFinishUpdate();
    }

    /// <summary>
    /// The downloaded version becomes the one in use.
    /// </summary>
    static void SaveNewVersion()
    {
        FileUtils.WriteFileInPersistent(Version.FileName, remoteVersionText);
        FileUtils.WriteFileInPersistent(AssetManifest.FileName, remoteManifest.ToString());
        ABsManager.m_AssetBundleManifest = remoteManifest;
        localVersion = remoteVersion;
    }

    static void Run(IEnumerator routine)
    {
        if (instance != null)
        {
            instance.StartCoroutine(routine);
        }
        else
        {
            ResManager.Instance.StartCoroutine(routine);
        }
    }

    static void Fire(GameEventType type)
    {
        Singleton<EventManager>.Instance.FireEvent(type);
    }
}
