using UnityEngine;

/// <summary>
/// Gives each child a queue counting up from startQuene in child order, every frame.
/// </summary>
public class RenderQueueList : MonoBehaviour
{
    public int startQuene = 40000;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            SetQueue(t, startQuene + (i));
        }
	}

    private void SetQueue(Transform t, int queue)
    {
    }
}
