/*
 * Init attaches presentation behaviours by tag: d_wall and Debris objects get PresentationDebris,
 * and d_tree objects get PresentationDown. FindGameObjectsWithTag returns only active objects, so
 * Init must run once they exist.
 */
using UnityEngine;

public class PresentationManager : MonoBehaviour
{
    public static void Init()
    {
        //墙体
        GameObject[] objects = GameObject.FindGameObjectsWithTag("d_wall");
        foreach (GameObject obj in objects)
        {
            obj.AddComponent<PresentationDebris>();
        }

        //倒下的树
        objects = GameObject.FindGameObjectsWithTag("d_tree");
        foreach (GameObject obj in objects)
        {
            obj.AddComponent<PresentationDown>();
        }

        //场景物件
        objects = GameObject.FindGameObjectsWithTag("Debris");
        foreach (GameObject obj in objects)
        {
            obj.AddComponent<PresentationDebris>();
        }
    }
}
