// Stand-in for NGUI's UIButtonActivate (NGUI is not served here): a click of its object (OnClick, see UICamera.Notify)
// sets its target active (state true) or inactive (state false).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null) NGUITools.SetActive(target, state);
    }
}
