/*
 * Shows the missile's explosion for three seconds. Awake finds EffectPoint and hides it,
 * PlayBoomEffect switches it on, and the RealHideParticle coroutine switches it off after the
 * delay.
 */
using UnityEngine;
using System.Collections;

public class MissileParticleCtr : MonoBehaviour {

	private Transform _effect;

	private float _timer = 5f;

	void Awake(){
		_effect = transform.FindChild ("EffectPoint");
		_effect.gameObject.SetActive (false);
	}
	public void PlayBoomEffect(){
		ShowTheParticle (_effect, 3f);
	}

	private void ShowTheParticle(Transform _Tra,float _Timer){
		if (!_Tra.gameObject.activeSelf) {
			_Tra.gameObject.SetActive (true);
		}
		_timer = _Timer;
		StartCoroutine ("RealHideParticle",_Tra);

	}
	IEnumerator RealHideParticle(Transform _Tra){
		yield return new WaitForSeconds (_timer);
		_Tra.gameObject.SetActive (false);
	}
}
