/// <summary>
/// How a loaded resource lives: dropped with its scene, or kept across scene loads.
/// </summary>
public class ObjectState
{
    public enum State
    {
        Normal,
        DontDestroyOnload,
    }
}
