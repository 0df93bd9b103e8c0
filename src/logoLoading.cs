/*
 * Pops its object to 115 percent scale with an elastic ease.
 */
using UnityEngine;

public class logoLoading : MonoBehaviour {


	void Finish()
	{
		LeanTween.scale(this.gameObject,new Vector3(1.15f,1.15f,1.15f),1f).setEase( LeanTweenType.easeOutElastic );
	}
}
