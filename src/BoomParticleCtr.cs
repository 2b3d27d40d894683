/*
 * Shows the object's countdown sparks for 3 seconds or its explosion for 0.8 seconds, then hides
 * them again. Awake finds both children under EffectPoint and switches them off. ShowTheParticle
 * switches one on and starts RealHideParticle, which switches it off later.
 */
using UnityEngine;
using System.Collections;

public class BoomParticleCtr : MonoBehaviour {
	private Transform _effectPoint;
	private Transform _redEffect;
	private Transform _boomEffect;

	private float _redEffectTime = 3f;
	private float _boomEffectTime = 0.8f;
	private float _timer = 5f;
	void Awake(){
		Init ();
	}
	private void Init(){
		_boomEffect = transform.FindChild ("EffectPoint/BoomEffect").transform;
		_redEffect = transform.FindChild ("EffectPoint/EFX_sparks").transform;

		_boomEffect.gameObject.SetActive (false);
		_redEffect.gameObject.SetActive (false);
	}

	public void PlayTimeBoomEffect(){
		ShowTheParticle (_redEffect, _redEffectTime);
	}
	public void PlayBoomEffect(){
		ShowTheParticle (_boomEffect, _boomEffectTime);
	}

	private void ShowTheParticle(Transform _Tra,float _Timer){
		if (!_Tra.gameObject.activeSelf) {
			_Tra.gameObject.SetActive (true);
		}
		_timer = _Timer;
		StartCoroutine ("RealHideParticle",_Tra);

	}
	/// <summary>
	/// StartCoroutine runs this up to the yield at once, so the delay is read from _timer during
	/// the ShowTheParticle call that set it.
	/// </summary>
	IEnumerator RealHideParticle(Transform _Tra){
		yield return new WaitForSeconds (_timer);
		_Tra.gameObject.SetActive (false);
	}
}
