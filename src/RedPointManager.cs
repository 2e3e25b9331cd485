using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// The red-point hints of the lobby: whether each module's point shows, and the counts the server
/// sends per module (TipsRsp: key the module, value the count). SystemLoader keeps it on its object;
/// the state is static, so the points that appear later (UIRedPoint) read it.
/// </summary>
public class RedPointManager : MonoBehaviour
{
    public static Dictionary<RedPointModule, bool> redPointState = new Dictionary<RedPointModule, bool>();

    private static readonly Dictionary<int, int> tips = new Dictionary<int, int>();
    private static readonly List<UIRedPoint> uis = new List<UIRedPoint>();

    /// <summary>
    /// Listens for the server's counts; a module with a count shows its point.
    /// </summary>
    public static void Reg()
    {
        Proto.delegate_TipsRsp -= OnTips;
        Proto.delegate_TipsRsp += OnTips;
    }

    static void OnTips(TipsRsp p)
    {
        foreach (Struct.KeyValue tip in p.list)
        {
            tips[tip.key] = tip.value;
            Trigger((RedPointModule)tip.key, tip.value > 0);
        }
    }

    /// <summary>
    /// The server's last count for a module; 0 when it sent none.
    /// </summary>
    public static int GetTip(int module)
    {
        int count;
        return tips.TryGetValue(module, out count) ? count : 0;
    }

    /// <summary>
    /// Shows or hides the module's points, now and on the points made later.
    /// </summary>
    public static void Trigger(RedPointModule module, bool show)
    {
        redPointState[module] = show;
        uis.RemoveAll(ui => ui == null);
        foreach (UIRedPoint ui in uis.ToArray())
        {
            if (ui.module == module)
            {
                ui.Show(show);
            }
        }
    }

    public static void AddUI(UIRedPoint ui)
    {
        if (!uis.Contains(ui))
        {
            uis.Add(ui);
        }
    }
}
