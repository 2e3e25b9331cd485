/*
 * Plays a start sound through AudioManager on start and re-enable, and an end sound on disable.
 */
using UnityEngine;

public class EffectSound : MonoBehaviour
{
    public string startSound;
    public string endSound;

    private string _StartSound { get; set; }
    private string _EndSound { get; set; }

    void Awake()
    {

    }

	/// <summary>
	/// OnEnable runs before Start, while _StartSound is still null, so the first start sound comes
	/// from here.
	/// </summary>
	void Start () {
        _StartSound = startSound;
        _EndSound = endSound;
        PlaySound(_StartSound);
	}

    void OnEnable()
    {
        PlaySound(_StartSound);
    }

    void OnDisable()
    {
        PlaySound(_EndSound);
    }

    void PlaySound(string soundName)
    {
        if (soundName != null && soundName != string.Empty)
        {
            AudioManager.Instance.PlaySound(soundName, gameObject);
        }
    }
}
