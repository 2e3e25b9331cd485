using UnityEngine;

/// <summary>
/// An object of the battle scene the server knows by id, such as a block it adds during the battle
/// (SceneObjectFactory.CreateSceneBlcok). OnDead runs when the server removes it: the object goes
/// from the scene.
/// </summary>
public class ASceneObject : MonoBehaviour, IObject
{
    protected uint id;
    protected string group = string.Empty;

    public Transform GetTransform()
    {
        return transform;
    }

    /// <summary>
    /// The first object named name below this one (any depth), or null.
    /// </summary>
    public Transform GetDummy(string name)
    {
        return FindBelow(transform, name);
    }

    private static Transform FindBelow(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindBelow(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public void SetGroup(string tagName)
    {
        group = tagName;
    }

    public string GetGroup()
    {
        return group;
    }

    public void Show(bool b)
    {
        gameObject.SetActive(b);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void SetPlayerID(uint id)
    {
        this.id = id;
    }

    public uint GetPlayerID()
    {
        return id;
    }

    public bool IsVisible()
    {
        return gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Scene objects are not hidden by spotting: in sight whenever shown.
    /// </summary>
    public bool IsInSight()
    {
        return IsVisible();
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnDead()
    {
        Destroy();
    }
}
