/*
 * Start splits a fixed comma-separated string and converts its three parts to integers a thousand
 * times, discarding the results.
 */
using UnityEngine;
using System;

public class TestTouch : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	    for (int i = 0; i < 1000; i++)
        {
            string s = "1,1,1";
            string[] ss = s.Split(',');

            int aa = Convert.ToInt32(ss[0]);
            int bb = Convert.ToInt32(ss[1]);
            int cc =Convert.ToInt32(ss[2]);
        }
	}
}
