using UnityEngine;

/// <summary>
/// The resource version of the game's data. The file "version" holds it as JSON,
/// {"version": n, "auditing": false}: the copy in the persistent folder (written when an update is
/// downloaded, or at the first start of a build) wins over the one shipped in Resources.
/// </summary>
public class Version
{
    public const string FileName = "version";

    /// <summary>
    /// The version in use; 0 when neither copy is there.
    /// </summary>
    public static int LoadVersion()
    {
        return Parse(LoadText());
    }

    /// <summary>
    /// The text of the version file in use, or empty.
    /// </summary>
    public static string LoadText()
    {
        string text = string.Empty;
        FileUtils.ReadFileInPersistent(FileName, ref text);
        if (string.IsNullOrEmpty(text))
        {
            text = LoadShipped();
        }
        return text;
    }

    /// <summary>
    /// The text of the version shipped with the build, or empty.
    /// </summary>
    public static string LoadShipped()
    {
        TextAsset asset = ResManager.Load2(FileName) as TextAsset;
        return asset == null ? string.Empty : asset.text;
    }

    /// <summary>
    /// The version number of a version file's text; 0 for an empty or unreadable one.
    /// </summary>
    public static int Parse(string text)
    {
        LitJson.JsonData data = Read(text);
        return data != null && data.Contains("version") ? int.Parse(data["version"].ToString()) : 0;
    }

    /// <summary>
    /// Whether a version file's text marks this version as under the store's review: the shop then
    /// shows every gift.
    /// </summary>
    public static bool ParseAuditing(string text)
    {
        LitJson.JsonData data = Read(text);
        return data != null && data.Contains("auditing") && data["auditing"].IsBoolean && (bool)data["auditing"];
    }

    private static LitJson.JsonData Read(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        try
        {
            return LitJson.JsonMapper.ToObject(text);
        }
        catch (System.Exception e)
        {
            Debug.LogError("version file unreadable: " + e.Message);
            return null;
        }
    }
}
