using UnityEngine;

public class UICurrency : MonoBehaviour 
{
	public UILabel[]			m_labelCur;
	
	void Set ()
	{
		// Needs at least four labels: energy, coin, gold, and a fourth that always reads "1".
		// Values are set only once at Start.
		m_labelCur[0].text = DataWrapper.Player.instance.energy.ToString();
		m_labelCur[1].text = DataWrapper.Player.instance.coinNew.ToString();
		m_labelCur[2].text = DataWrapper.Player.instance.goldNew.ToString();
		m_labelCur[3].text = "1";
	}
	
	// Use this for initialization
	void Start () {
		Set();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
