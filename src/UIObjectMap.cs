using UnityEngine;

/// <summary>
/// Finds the named objects of a UI item by name: Get looks through the item's whole tree.
/// </summary>
public class UIObjectMap : MonoBehaviour
{
    /// <summary>
    /// The first object named key below this one (depth first), or null.
    /// </summary>
    public GameObject Get(string key)
    {
        Transform found = Find(transform, key);
        if (found == null)
            found = transform.Find(key);
        return found != null ? found.gameObject : null;
    }

    private static Transform Find(Transform parent, string key)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == key)
                return child;
            Transform found = Find(child, key);
            if (found != null)
                return found;
        }
        return null;
    }
}
