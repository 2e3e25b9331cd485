using UnityEngine;
using System;
using System.Globalization;

public class TestUTCTime : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // The trailing Z is matched as a literal; AssumeUniversal reads the time as UTC and
        // AdjustToUniversal keeps it as UTC.
        DateTime t = DateTime.ParseExact("2012-09-30 23:00:00Z", "yyyy-MM-dd HH:mm:ss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

        Debug.Log(t.ToLocalTime().ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
