/*
 * Base for scroll list items. Refresh and SetIndex do nothing unless overridden. SetParent stores
 * the owner, which parent returns cast to Parent, or null if the owner is of another type.
 */
using UnityEngine;

public class UIScrollItemInterface<T> : MonoBehaviour
{

    protected MonoBehaviour m_mono;

    public virtual void Refresh(T data)
    {
    }

    public virtual void SetIndex(int index)
    {
    }

    public virtual void SetParent(MonoBehaviour mono)
    {
        m_mono = mono;
    }
}

public class UIScrollItemInterface<Data, Parent> : UIScrollItemInterface<Data>
    where Parent : UnityEngine.MonoBehaviour
{
    public Parent parent
    {
        get { return m_mono as Parent; }
    }
}
