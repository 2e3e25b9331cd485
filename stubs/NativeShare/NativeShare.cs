// Stand-in for the NativeShare plugin (global namespace; no device share sheet here): the builder holds the files,
// subject and text; Share has no sheet to open, so it only logs what would be shared.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> m_Files = new List<string>();
    readonly List<string> m_MimeTypes = new List<string>();
    string m_Subject = "";
    string m_Text = "";

    public NativeShare AddFile(string filePath, string mime)
    {
        if (!string.IsNullOrEmpty(filePath))
        {
            m_Files.Add(filePath);
            m_MimeTypes.Add(mime);
        }
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        m_Subject = subject ?? "";
        return this;
    }

    public NativeShare SetText(string text)
    {
        m_Text = text ?? "";
        return this;
    }

    public void Share()
    {
        Debug.Log("NativeShare: no share sheet here; subject \"" + m_Subject + "\", text \"" + m_Text + "\", files: " + string.Join(", ", m_Files));
    }
}
