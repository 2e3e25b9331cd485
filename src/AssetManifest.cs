using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The list of the game's resource files with the hash of each, one "path hash" line per file (the
/// file "files"). The copy in the persistent folder describes the files in use; the one shipped in
/// Resources describes the build's own. The updater compares it with the download server's list to
/// find the files to fetch.
/// </summary>
public class AssetManifest
{
    public const string FileName = "files";

    /// <summary>
    /// Hash by relative path.
    /// </summary>
    public Dictionary<string, string> files = new Dictionary<string, string>();

    /// <summary>
    /// The manifest of the files in use: the persistent copy, else the shipped one, else empty.
    /// </summary>
    public static AssetManifest Init()
    {
        string text = string.Empty;
        FileUtils.ReadFileInPersistent(FileName, ref text);
        if (string.IsNullOrEmpty(text))
        {
            text = LoadShipped();
        }
        AssetManifest manifest = Parse(text);
        Debug.Log("asset manifest: " + manifest.files.Count + " files");
        return manifest;
    }

    public static string LoadShipped()
    {
        TextAsset asset = ResManager.Load2(FileName) as TextAsset;
        return asset == null ? string.Empty : asset.text;
    }

    /// <summary>
    /// Reads "path hash" lines; blank lines and lines without a hash are skipped.
    /// </summary>
    public static AssetManifest Parse(string text)
    {
        AssetManifest manifest = new AssetManifest();
        if (string.IsNullOrEmpty(text))
        {
            return manifest;
        }
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            int space = line.LastIndexOf(' ');
            if (space <= 0)
            {
                continue;
            }
            manifest.files[line.Substring(0, space).Trim()] = line.Substring(space + 1);
        }
        return manifest;
    }

    /// <summary>
    /// The paths whose hash in newer differs from this one's, or that this one lacks.
    /// </summary>
    public List<string> Changed(AssetManifest newer)
    {
        List<string> changed = new List<string>();
        foreach (KeyValuePair<string, string> file in newer.files)
        {
            string hash;
            if (!files.TryGetValue(file.Key, out hash) || hash != file.Value)
            {
                changed.Add(file.Key);
            }
        }
        return changed;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> file in files)
        {
            sb.Append(file.Key).Append(' ').Append(file.Value).Append('\n');
        }
        return sb.ToString();
    }
}
