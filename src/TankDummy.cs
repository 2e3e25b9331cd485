using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds a tank model's dummies: the empty marker objects whose names start with "d_" (d_paoguan at
/// the muzzle, d_hit, d_000 at the hull centre, d_panel ...). The model is searched once, on the
/// first call; where two dummies share a name the first one found is kept.
/// </summary>
public class TankDummy : MonoBehaviour
{
    private Dictionary<string, Transform> dummys;

    public Dictionary<string, Transform> GetDummys()
    {
        if (dummys == null)
        {
            dummys = new Dictionary<string, Transform>();
            Transform[] all = GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < all.Length; i++)
            {
                Transform t = all[i];
                if (t.name.StartsWith("d_") && !dummys.ContainsKey(t.name))
                {
                    dummys.Add(t.name, t);
                }
            }
        }
        return dummys;
    }
}
