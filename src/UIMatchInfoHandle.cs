using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The panel of the matching screen that shows the tanks matched so far (MatchingTankRsp): how many
/// of each type, and of each tier.
/// </summary>
public class UIMatchInfoHandle : MonoBehaviour
{
    public static UIMatchInfoHandle instance;

    public UILabel typeInfo;
    public UILabel levelInfo;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void BindData(Struct.MatchingTankInfo info)
    {
        StringBuilder types = new StringBuilder();
        foreach (KeyValuePair<short, int> type in Count(info.type))
        {
            types.AppendFormat("{0} x{1}  ", TypeName(type.Key), type.Value);
        }
        typeInfo.text = types.ToString().TrimEnd();

        StringBuilder levels = new StringBuilder();
        foreach (KeyValuePair<short, int> level in Count(info.level))
        {
            levels.AppendFormat("{0} x{1}  ", Common.GetRomaNum((uint)level.Key), level.Value);
        }
        levelInfo.text = levels.ToString().TrimEnd();
    }

    static SortedDictionary<short, int> Count(List<short> values)
    {
        SortedDictionary<short, int> counts = new SortedDictionary<short, int>();
        foreach (short v in values)
        {
            int n;
            counts.TryGetValue(v, out n);
            counts[v] = n + 1;
        }
        return counts;
    }

    static string TypeName(short type)
    {
        switch (type)
        {
            case (short)DriveType.LD_T:
                return Common.Localized("轻型坦克");
            case (short)DriveType.MD_T:
                return Common.Localized("主战坦克");
            case (short)DriveType.HD_T:
                return Common.Localized("重型坦克");
            default:
                return type.ToString();
        }
    }
}
