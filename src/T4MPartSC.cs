/*
 * Declares no members; its only behaviour comes from MonoBehaviour.
 */
using UnityEngine;

public class T4MPartSC:MonoBehaviour{
}
