using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Common;

    /// <summary>
    /// Has no members, so attaching it adds no behaviour to the object.
    /// </summary>
    public class UIPilotActiveItem : MonoBehaviour
    {
    }
