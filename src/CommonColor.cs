/*
 * Shared orange color, RGB (1, 0.52, 0), that any code can use.
 */
using UnityEngine;

public class CommonColor  {
	public static Color orange=new Color(1f,0.52f,0);
}
