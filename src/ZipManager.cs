using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Unpacks the zip files the download queues fetch (System.IO.Compression).
/// </summary>
public static class ZipManager
{
    /// <summary>
    /// Extracts every entry of zipFile under dir, folders included. overwrite replaces files already
    /// there (else they are kept). progress is the share of entries done, 1 at the end. Zip
    /// passwords are not supported by System.IO.Compression, so a non-empty one is refused; an entry
    /// that would land outside dir is refused too.
    /// </summary>
    public static void UnZip(string zipFile, string dir, string password, bool overwrite, out float progress)
    {
        progress = 0f;
        if (!string.IsNullOrEmpty(password))
        {
            throw new NotSupportedException("password-protected zip files cannot be read: " + zipFile);
        }
        string root = Path.GetFullPath(dir);
        string rootWithSlash = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(root);
        using (ZipArchive archive = ZipFile.OpenRead(zipFile))
        {
            int count = archive.Entries.Count;
            int done = 0;
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                if (!target.StartsWith(rootWithSlash, StringComparison.Ordinal) && target != root)
                {
                    throw new IOException("zip entry outside " + dir + ": " + entry.FullName);
                }
                if (entry.Name.Length == 0)
                {
                    Directory.CreateDirectory(target);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (overwrite || !File.Exists(target))
                    {
                        entry.ExtractToFile(target, overwrite);
                    }
                }
                done++;
                progress = (float)done / count;
            }
        }
        progress = 1f;
    }
}
