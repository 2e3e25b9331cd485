using System.Collections.Generic;
using Struct;

/// <summary>
/// The medals each of the player's tanks has won, by tank id: the lists of the tank records
/// (PlayerRecordInfoRsp), to which each battle's medals are added, so the records the player's
/// info screens show stay current. A medal's value is the times it was won; for a rank (Honor
/// Type 5) it is the rank reached, and the higher one is kept.
/// </summary>
public static class PlayerMedal
{
    private const uint RankType = 5;

    private static readonly Dictionary<int, List<HonorInfo>> tankMedals = new Dictionary<int, List<HonorInfo>>();

    public static void UpdateAllTankMadels(List<TankRecordInfo> records)
    {
        tankMedals.Clear();
        foreach (TankRecordInfo record in records)
        {
            tankMedals[record.id] = record.honor;
        }
    }

    public static void UpdateTankMadels(int tankid, List<HonorInfo> honors)
    {
        List<HonorInfo> medals;
        if (!tankMedals.TryGetValue(tankid, out medals))
        {
            medals = new List<HonorInfo>();
            tankMedals[tankid] = medals;
        }
        foreach (HonorInfo won in honors)
        {
            HonorInfo medal = medals.Find(m => m.id == won.id);
            if (medal == null)
            {
                medal = new HonorInfo();
                medal.id = won.id;
                medal.value = won.value;
                medals.Add(medal);
            }
            else if (Table.Honor.Get(won.id).Type == RankType)
            {
                medal.value = System.Math.Max(medal.value, won.value);
            }
            else
            {
                medal.value += won.value;
            }
        }
    }
}
