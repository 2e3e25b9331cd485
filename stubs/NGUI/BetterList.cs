// Stand-in for NGUI's BetterList<T> (NGUI is not served here): NGUI's growable list, over a List<T>.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public void Add(T item) { mList.Add(item); }

    public void Clear() { mList.Clear(); }

    public T[] ToArray() { return mList.ToArray(); }
}
