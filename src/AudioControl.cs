using UnityEngine;

public class AudioControl : MonoBehaviour {

	public static AudioControl Instance;
	public bool _enable;
	public AudioSource[] _sounds;
	void Awake () {
		Instance = this;
		// Sound is on until the player turns it off; the choice is kept in PlayerPrefs.
		_enable = PlayerPrefs.GetInt ("sound", 1) == 1;
	}
	/// <summary>
	/// Plays the sound named soundName while sound is on; an unknown or empty name plays nothing.
	/// </summary>
	public void OpenSound(string soundName)
	{
		if (_enable) {
			AudioSource s = FindSound (soundName);
			if (s != null) {
				s.Play ();
			}
		}
	}
	public void StopSound(string soundName)
	{
		AudioSource s = FindSound (soundName);
		if (s != null) {
			s.Stop ();
		}
	}
	/// <summary>
	/// Called by the menu's sound button.
	/// </summary>
	public void ChangSound()
	{
		_enable = !_enable;
		PlayerPrefs.SetInt ("sound", _enable ? 1 : 0);
		soundimgcontrol.Instace.chang ();
	}
	AudioSource FindSound(string soundName)
	{
		foreach (AudioSource s in _sounds) {
			if (s.name == soundName) {
				return s;
			}
		}
		return null;
	}
}
