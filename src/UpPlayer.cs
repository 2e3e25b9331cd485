/*
 * Holds one static method taking channel ids; its body is empty.
 */
using System;
using UnityEngine;
using Message;
using ProtoBuf;

public static class UpPlayer
{
    public static void SendPlayerGetUserid(Int32 channelUserid, byte channelID)
    {
    }
}
