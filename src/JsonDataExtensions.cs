// Addition to LitJson 0.19.0 (the real NuGet package, namespace LitJson): the one JsonData member the game calls
// that the package lacks. Global namespace, so every caller sees it without a new using directive.
using LitJson;

public static class JsonDataExtensions
{
    /// <summary>
    /// True when the data is a JSON object with that key, as in `if (jdata.Contains("message"))`; false for any
    /// other kind of data (array, string, number...), where LitJson's ContainsKey would throw.
    /// </summary>
    public static bool Contains(this JsonData data, string key)
    {
        return data != null && data.IsObject && data.ContainsKey(key);
    }
}
