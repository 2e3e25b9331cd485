/*
 * Builds a five-line text report of Unity Profiler memory figures in megabytes. Awake keeps the
 * object alive across scene loads, and after each new level it is attached under the current UI
 * camera. Start takes one snapshot into str, and GetMemoryInfo can be called again for a fresh
 * one.
 */
using UnityEngine;

public class MemoryDisplay : MonoBehaviour
{
    /// <summary>
    /// Holds 1,048,576, the number of bytes in a megabyte, so each Profiler byte count divided by
    /// it is in MB.
    /// </summary>
    public const float m_KBSize = (float)(1024 * 1024);
    private UILabel mLabel;
    public UILabel Label { get { return mLabel; } set { mLabel = value; } }
    int lastTimeTick = 0;

    string str;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        str = GetMemoryInfo();
        lastTimeTick = 0;
    }
    /// <summary>
    /// Unity calls this after each scene load; the object survives loads, so here this transform is
    /// passed to Common.AddToParent with the new scene's UI camera transform, and nothing happens
    /// when there is no UI camera.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        UICamera uCam = UIManager.Instance.GetUICamera();
        if (uCam == null)
            return;
        Common.AddToParent(transform, uCam.transform);
    }
    public string GetMemoryInfo()
    {
        // Each figure is a Profiler byte count divided by m_KBSize: 52,428,800 bytes gives 50,
        // printed as 50MB, with as many decimals as string.Format renders for the float.
        float m_BytesToKB = (float)Profiler.GetTotalAllocatedMemory() / m_KBSize;
        float allocatedMemory = (float)Profiler.GetTotalReservedMemory() / m_KBSize;
        float unusedReservedMemory = (float)Profiler.GetTotalUnusedReservedMemory() / m_KBSize;
        float allocatedMemoryForGraphicsDriver = (float)Profiler.GetMonoHeapSize() / m_KBSize;
        float unityHeapMemory = (float)Profiler.GetMonoUsedSize() / m_KBSize;

        return string.Format(
            "TotalAllocatedMemory：             {0}MB \n" +
            "TotalReservedMemory：             {1}MB \n" +
            "TotalUnusedReservedMemory:   {2}MB \n" +
            " MonoHeapSize:                            {3}MB \n" +
            " MonoUsedSize:                            {4}MB",
            m_BytesToKB, allocatedMemory, unusedReservedMemory, allocatedMemoryForGraphicsDriver, unityHeapMemory);
    }
}
