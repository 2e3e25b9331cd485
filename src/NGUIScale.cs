using UnityEngine;

/// <summary>
/// Runs in the editor so the context menu action can be used without play mode.
/// </summary>
[ExecuteInEditMode]
public class NGUIScale : MonoBehaviour {

    public float scale;

    [ContextMenu("SetNormal")]
    void ResetScale()
    {
        transform.localScale /= scale;

        UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);

        foreach (UIWidget w in widgets)
        {
            w.transform.localScale *= scale;
            w.transform.localPosition *= scale;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
