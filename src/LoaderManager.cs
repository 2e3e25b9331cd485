using UnityEngine;
using System.Collections.Generic;

//将生成的prefab持有储存，防止每次调用时都从底层资源池Instantiate
public class LoaderManager : Singleton<LoaderManager>
{
    public Dictionary<string, GameObject> keepLoaded = new Dictionary<string,GameObject>();
    public List<GameObject>               keepList=new List<GameObject>();

    //清除缓存保持对象
    public void ClearKeepLoaded(GameObject except = null)
    {
       
        for (int i = 0; i < this.keepList.Count;i++ )
        {
            GameObject go = keepList[i];
            if (go != null && go != except)
            {
                // DestroyImmediate removes objects right away, so only the except object stays alive after this call.
                GameObject.DestroyImmediate(keepList[i]);
            }
            
        }
        keepList.Clear();

        keepLoaded.Clear();
    }

    /// <summary>
    /// 增加到持有对象中
    /// </summary>
    /// <param name="name"></param>
    /// <param name="go"></param>
    public void Add(string name,GameObject go)
    {
        if(!keepLoaded.ContainsKey(name))
        {
           keepLoaded.Add(name, go);
        }
        else
        {
            // When a name is reused the old object leaves the destroy list but stays alive; only
            // the new one gets destroyed on clear.
            keepList.Remove(keepLoaded[name]);

            keepLoaded[name] = go;
        }
        keepList.Add(go);
    }
    /// <summary>
    /// 获取持有对象
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject Get(string name)
    {
        // Null when the name is absent or was removed by ClearKeepLoaded.
        GameObject go = null;
        keepLoaded.TryGetValue(name, out go);
        return go;
    }
}
