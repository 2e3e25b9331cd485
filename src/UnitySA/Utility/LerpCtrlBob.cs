using UnityEngine;
using System.Collections;

namespace UnitySA.Utility
{
	[System.Serializable]
	public class LerpCtrlBob
	{
		public float BobDuration;
		public float BobAmount;
		
		private float m_Offset = 0f;
		
		// provides the offset that can be used
		public float Offset ()
		{
			return m_Offset;
		}
		// Start cycle
		public IEnumerator DoBobCycle ()
		{
			// make the camera move down slightly
			float t = 0f;
			while (t < BobDuration )
			{
				m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
				t += Time.deltaTime;
				// Time advances by frame delta, but each step waits for a fixed update.
				yield return new WaitForFixedUpdate();
			}
			// make it move back to neutral
			t = 0f;
			while (t < BobDuration )
			{
				m_Offset = Mathf.Lerp(BobAmount, 0f, t/BobDuration);
				t += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// The loop exits before t/BobDuration reaches 1, so the offset is forced back to exact
			// neutral.
			m_Offset = 0f;
		}
	}

}
