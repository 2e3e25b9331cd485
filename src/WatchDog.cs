/*
 * Declares an empty component with only a default constructor.
 */
using UnityEngine;
using Message;

public class WatchDog : MonoBehaviour
{

    public WatchDog()
    {
    }
}
