/*
 * Stores each decal part's local position, rotation and scale as a ScriptableObject asset.
 * TankDecalManager.LoadPrefabData looks parts up through FindData, which returns the first entry
 * whose decalPos matches, or null.
 */
using UnityEngine;
using System.Collections.Generic;


public class TankDecalPrefab : ScriptableObject 
{
    [System.Serializable]
    public class Data
    {
        public TankDecalManager.TankPartDecalPos decalPos;
        public Vector3 localScale;
        public Vector3 localAngles;
        public Vector3 localPos;

        public Data(TankDecalManager.TankPartDecalPos dp, Vector3 ls,Vector3 la,Vector3 p)
        {
            decalPos = dp;
            localScale = ls;
            localAngles = la;
            localPos = p;
        }

    }

    public List<Data> datas = new List<Data>();


    public Data FindData(TankDecalManager.TankPartDecalPos p)
    {
        for (int i = 0; i < datas.Count;i++ )
        {
            if(datas[i].decalPos == p)
            {
                return datas[i];
            }
        }
        return null;
    }
}
