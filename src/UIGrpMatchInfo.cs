/*
 * Holds the name and state labels of a match entry; nothing else.
 */
using UnityEngine;

public class UIGrpMatchInfo : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelState;

	void Start ()
    {
    }
    void Update ()
    {
    }
}
