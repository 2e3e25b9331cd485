/*
 * Lazily creates and caches one shared instance per type, keyed by Type, until Clear empties the
 * cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class DataProxy
{
    public static Dictionary<Type, object> datas = new Dictionary<Type, object>();
    public static T Get<T>() where T : new() 
    {
        object o;
        // The first Get<T> call constructs and stores T.
        if (!datas.TryGetValue(typeof(T), out o))
        {
            o = new T();
            datas.Add(typeof(T), o);
        }
        return (T)o;
    }

    //清除数据,仅切换登陆或者账号的时候需要调用
    public static void Clear()
    {
        datas.Clear();
    }
   
}
