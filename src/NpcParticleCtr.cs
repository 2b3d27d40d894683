/*
 * Plays an NPC's hit, explosion and death effects, all children of EffectPoint that Init finds and
 * switches off when Start runs. The hit and explosion effects show for one second and are hidden
 * by RealHideParticle. The explosion child is optional and is skipped when missing.
 */
using UnityEngine;
using System.Collections;

public class NPCParticleCtr : MonoBehaviour {

	private Transform _carHitEffect;
	//爆炸
	private Transform _boomEffect;
	//吹尸
	private Transform _deadEffect;

	private float _timer = 5f;
	void Start () {
		Init ();

	}
	public void Init(){
		_carHitEffect = transform.FindChild ("EffectPoint/CarHitEffeCT").transform;
		_carHitEffect.gameObject.SetActive (false);

		_boomEffect = transform.FindChild ("EffectPoint/BoomEffectTra");
		if(_boomEffect!=null){
			_boomEffect.gameObject.SetActive (false);
		}

		_deadEffect = transform.FindChild ("EffectPoint/DeadEffect");
		_deadEffect.gameObject.SetActive (false);
	}
	public void PlayCarHitNPCEffect(){
		ShowTheParticle (_carHitEffect, 1f);
	}

	public void PlayBoomEffect(){
		if(_boomEffect!=null){
			ShowTheParticle (_boomEffect, 1f);
		}
	}

	public void PlayDeadEffect(){
		// The death effect is switched on with no timer, so it stays visible.
		_deadEffect.gameObject.SetActive (true);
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
