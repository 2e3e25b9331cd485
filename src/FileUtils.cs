using System.IO;
using UnityEngine;

/// <summary>
/// File helpers over the game's two folders: the persistent one (Application.persistentDataPath,
/// where the game writes) and the streaming one (Application.streamingAssetsPath, shipped with it).
/// Relative paths are taken under the folder a helper names.
/// </summary>
public static class FileUtils
{
    /// <summary>
    /// The download server's address that RequestObject puts before each relative url.
    /// </summary>
    public static string cdn = string.Empty;

    private static string PersistentPath(string path)
    {
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static bool ExistsInPersistent(string path)
    {
        return File.Exists(PersistentPath(path));
    }

    /// <summary>
    /// Leaves text unchanged when the file cannot be read.
    /// </summary>
    public static void ReadFileInPersistent(string path, ref string text)
    {
        string full = PersistentPath(path);
        if (File.Exists(full))
            text = File.ReadAllText(full);
    }

    /// <summary>
    /// The file's bytes, or null when it does not exist. The flag says whether a missing file is
    /// an error worth logging.
    /// </summary>
    public static byte[] ReadFileInPersistent(string path, bool logMissing)
    {
        string full = PersistentPath(path);
        if (!File.Exists(full))
        {
            if (logMissing)
                Debug.LogWarning(full + " does not exist");
            return null;
        }
        return File.ReadAllBytes(full);
    }

    public static void WriteFileInPersistent(string path, string text)
    {
        string full = PersistentPath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
    }

    /// <summary>
    /// Writes length bytes of data from offset, replacing the file, or after its end when append.
    /// </summary>
    public static void WriteFileInPersistent(string path, byte[] data, bool append, int offset, int length)
    {
        string full = PersistentPath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        using (FileStream fs = new FileStream(full, append ? FileMode.Append : FileMode.Create, FileAccess.Write))
        {
            fs.Write(data, offset, length);
        }
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>
    /// A new empty file, with its folder made; the caller writes and closes it.
    /// </summary>
    public static FileStream WriteFileReturnFile(string path)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        return new FileStream(path, FileMode.Create, FileAccess.Write);
    }

    /// <summary>
    /// The text of a shipped file under the streaming folder. Throws when it is missing.
    /// </summary>
    public static string ReadStringFromStreaming(string path)
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, path));
    }

    /// <summary>
    /// A file of the game's file system: an updated copy in the persistent folder wins over the
    /// shipped one in the streaming folder. Null when neither has it.
    /// </summary>
    public static string LoadStringFromFileSystem(string path)
    {
        if (ExistsInPersistent(path))
            return File.ReadAllText(PersistentPath(path));
        string shipped = Path.Combine(Application.streamingAssetsPath, path);
        return File.Exists(shipped) ? File.ReadAllText(shipped) : null;
    }

    /// <summary>
    /// The streaming folder as a url that WWW can read.
    /// </summary>
    public static string StreamingUrl()
    {
        return "file://" + Application.streamingAssetsPath;
    }
}
