/*
 * Animates a loading bar over about six seconds and then loads the level numbered by the saved
 * targetlevel. The run coroutine raises fillAmount by 1% every 0.05 seconds, pausing 0.5 seconds
 * after 31% and after 99%, and keeps the _trol marker at 462 times the fill along x.
 */
using UnityEngine;
using System.Collections;

public class Loadingcontrol : MonoBehaviour {
	public UnityEngine.UI.Image _bar;
	public GameObject _trol;
	private Vector3 _startpos;
	void Start () {
		StartCoroutine ("run");
		_startpos = _trol.GetComponent<RectTransform> ().position;
	}
	IEnumerator run(){
		float per = 0;
		while (per < 31) {
			per++;
			// The marker is placed before the fill update here, so it trails the bar by one step
			// during this first phase.
			_trol.GetComponent<RectTransform> ().localPosition = new Vector3 (462 * _bar.fillAmount, 0, 0);
			_bar.fillAmount = per / 100;
			yield return new WaitForSeconds (0.05f);
		}
		yield return new WaitForSeconds (0.5f);
		while (per < 99) {
			per ++;
			_bar.fillAmount = per / 100;
			_trol.GetComponent<RectTransform> ().localPosition = new Vector3 (462 * _bar.fillAmount, 0, 0);
			yield return new WaitForSeconds (0.05f);
		}
		yield return new WaitForSeconds (0.5f);
		per ++;
		_bar.fillAmount = per / 100;
		_trol.GetComponent<RectTransform> ().localPosition = new Vector3 (462 * _bar.fillAmount, 0, 0);
		yield return new WaitForSeconds (0.05f);
		// GetInt returns 0 for a missing key, so with no saved target this loads Level0; a saved 2
		// loads Level2.
		Application.LoadLevel ("Level"+PlayerPrefs.GetInt("targetlevel"));
	}
}
