/*
 * Holds the icon sprite, name label and time label of one buf entry.
 */
using UnityEngine;

public class UIBuf : MonoBehaviour
{
    public UISprite icon;
    public UILabel bufName;
    public UILabel bufTime;
}
