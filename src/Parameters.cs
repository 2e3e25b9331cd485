using System.Collections.Generic;

/// <summary>
/// The arguments a screen or scenario is opened with: a "k=v,k2=v2" text (spaces around keys and
/// values are dropped), or one object handed on as it is.
/// </summary>
public class Parameters
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();
    public readonly object obj;

    public Parameters(string text)
    {
        if (string.IsNullOrEmpty(text))
            return;
        foreach (string pair in text.Split(','))
        {
            int eq = pair.IndexOf('=');
            if (eq < 0)
                continue;
            values[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
        }
    }

    public Parameters(object obj)
    {
        this.obj = obj;
    }

    /// <summary>
    /// The value of key, or null when the text did not name it.
    /// </summary>
    public string GetValue(string key)
    {
        string value;
        values.TryGetValue(key, out value);
        return value;
    }

    public string this[string key]
    {
        get { return GetValue(key); }
    }

    public bool isEmpty()
    {
        return values.Count == 0 && obj == null;
    }
}
