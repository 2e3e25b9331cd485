/*
 * Owns a static list of SendPosSync components that is shared across the scene, and empties it
 * when this component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleMessageSender : MonoBehaviour
{
    protected float nextSendTime = 0;

    public static List<SendPosSync> posSyncList = new List<SendPosSync>();

    void Start()
    {
       
    }

    void OnDestroy()
    {
        posSyncList.Clear();
    }
}
