/*
 * Drives the particle effects attached to one car model: prop pickups, side hits, death explosion,
 * revive, drift, boost, air pump, invincibility and machine gun. SetCarEntity must run before
 * Start, because Init builds every child path from the car name, caches the effects and switches
 * them off. Each Play method calls ShowTheParticle, which switches an effect on and runs an iTween
 * value tween only as a countdown; its completion callback ItweenFinshed switches the effect off
 * again. Side hits are also rate-limited by the time since the previous hit on that side.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarParticleCtr : MonoBehaviour {
	//吃道具
	private Transform _eatAddSpeedPropPoint;
	private Transform _eatGodPropPoint;
	private Transform _eatCollectGoPropPoint;
	// 碰撞左逆边
	private Transform _hitLeftPoint;
	//碰撞右
	private Transform _hitRightPoint;
	//死亡爆炸
	private Transform _deadBoomPoint;
	//复活
	private Transform _backToLifePoint;

	//能量
	private Transform _smokePoint;

	//打气
	private Transform _airPokingPoint;

	//无敌
	private Transform _godPoint;

	//漂移
	private Transform _driftPoint;

	//机枪
	private Transform MachineGunPointTra1;
	private Transform MachineGunPointTra2;

	private Transform _effect;
	private string _carResName=string.Empty;

	/// <summary>
	/// Number of hit calls so far on each side, which is also the next key into that side's time
	/// dictionary.
	/// </summary>
	private int _indexHitLeft;
	private int _indexHitRight;

	/// <summary>
	/// Maps each left-hit call number to the RealTime.time of that call, adding one entry per call.
	/// </summary>
	private Dictionary<int,float> _playHitLeft=new Dictionary<int, float>();

	private float _hitLeftTime=0.5f;

	private Dictionary<int,float> _playHitRight=new Dictionary<int, float>();
	private float _hitRightTime=0.5f;


	void Start () {
		Init ();
	}
	void OnDestroy(){
	}

    public void SetCarEntity(string _CarResName)
    {
        _carResName = _CarResName;
    }

	private void Init(){
		_eatAddSpeedPropPoint = transform.FindChild (_carResName+"/ParticlePoint/CatAddSpeedPropPoint").transform;
		_eatGodPropPoint=transform.FindChild(_carResName+"/ParticlePoint/CatGodPropPoint").transform;
		_eatCollectGoPropPoint = transform.FindChild (_carResName+"/ParticlePoint/CatCollectGoPropPoint").transform;

		_hitLeftPoint = transform.FindChild (_carResName+"/ParticlePoint/HitLeftPoint").transform;
		_hitRightPoint = transform.FindChild (_carResName+"/ParticlePoint/HitRightPoint").transform;

		_deadBoomPoint = transform.FindChild (_carResName+"/ParticlePoint/DeadBoomPoint").transform;
		_backToLifePoint = transform.FindChild (_carResName+"/ParticlePoint/BackToLifePoint").transform;

		_smokePoint = transform.FindChild (_carResName+"/ParticlePoint/CarSmokePoint").transform;
		_airPokingPoint = transform.FindChild (_carResName+"/ParticlePoint/AirPokingPoint").transform;

		_godPoint = transform.FindChild (_carResName+"/ParticlePoint/GodPoint").transform;
		_driftPoint = transform.FindChild (_carResName+"/ParticlePoint/CatDriftPoint").transform;

		MachineGunPointTra1 = transform.FindChild (_carResName+"/ParticlePoint/MachineGunPoint1");
		// The second gun point may be absent, so it is null-checked here and in PlayMachineGun.
		MachineGunPointTra2 = transform.FindChild (_carResName+"/ParticlePoint/MachineGunPoint2");

		_eatGodPropPoint.gameObject.SetActive (false);
		_eatCollectGoPropPoint.gameObject.SetActive (false);
		_eatAddSpeedPropPoint.gameObject.SetActive (false);
		_hitLeftPoint.gameObject.SetActive (false);
		_hitRightPoint.gameObject.SetActive (false);
		_deadBoomPoint.gameObject.SetActive (false);
		_backToLifePoint.gameObject.SetActive (false);

		_smokePoint.gameObject.SetActive (false);
		_airPokingPoint.gameObject.SetActive (false);
		_godPoint.gameObject.SetActive (false);

		_driftPoint.gameObject.SetActive (false);

		MachineGunPointTra1.gameObject.SetActive (false);
		if (MachineGunPointTra2 != null) {
			MachineGunPointTra2.gameObject.SetActive (false);
		}
	}
	//吃道具
	public void PlayAddSpeedEatProp(){
		ShowTheParticle (_eatAddSpeedPropPoint, 0.5f);
	}
	public void PlayGodEatProp(){
		ShowTheParticle (_eatGodPropPoint, 0.5f);
	}
	public void PlayCollectGoEatProp(){
		ShowTheParticle (_eatCollectGoPropPoint, 0.5f);
	}

	//碰撞效果
	//逆时针为左
	public void PlayHitLeft(){
		// Example with calls at 1.0, 1.3 and 2.0 seconds: the first plays because it is index 0,
		// the second is skipped because 0.3 is not above 0.5, and the third plays because 0.7 is.
		// The gap is measured from the previous call, whether or not that call played.
		_playHitLeft.Add (_indexHitLeft, RealTime.time);

		if (_indexHitLeft>0) {
			//这个时间内不让在播放
			if (_playHitLeft [_indexHitLeft]-_playHitLeft [_indexHitLeft - 1] > _hitLeftTime) {
				ShowTheParticle (_hitLeftPoint, 3f);
			}
		} else {
			ShowTheParticle (_hitLeftPoint, 3f);
		}
		_indexHitLeft ++;
	}
	//顺时针
	public void PlayHitRight(){
		// Same rate limit as PlayHitLeft, tracked separately for the right side.
		_playHitRight.Add (_indexHitRight, RealTime.time);

		if (_indexHitRight > 0) {
			//这个时间内不让在播放
			if (_playHitRight [_indexHitRight] - _playHitRight [_indexHitRight - 1] > _hitRightTime) {
				ShowTheParticle (_hitRightPoint, 3f);
			}
		} else {
			ShowTheParticle (_hitRightPoint, 3f);
		}
		_indexHitRight ++;
	}
	//汽车爆炸
	public void PlayCarBoom(){
		ShowTheParticle (_deadBoomPoint, 3f);
	}
	//复活
	public void PlayBackToLife(){
		ShowTheParticle (_backToLifePoint, 3f);
	}
	//漂移
	public void PlayCarDrift(){
		ShowTheParticle (_driftPoint, 5f);
	}
	//汽车冒烟
	public void PlayCarSmoke(){
	}
	//加速
	public void ShowAddSpeedEffect(float _Timer){
		// The effect stays one second longer than the boost; a 3-second boost keeps it visible for
		// 4 seconds.
		ShowTheParticle (_smokePoint, _Timer + 1f);
	}
	public void PlayCarAirPoking(float _Timer){
		ShowTheParticle (_airPokingPoint, _Timer + 1.5f);
	}
	//机枪效果
	public void PlayMachineGun(Transform _Tra){
		ShowTheParticle (MachineGunPointTra1, 3f);
		if (MachineGunPointTra2 != null) {
			ShowTheParticle (MachineGunPointTra2, 3f);
		}
	}

	//无敌
	public void PlayGod(){
		ShowTheParticle (_godPoint, 5f);
	}



	private void ShowTheParticle(Transform _Tra,float _Timer){
		if(!_Tra.gameObject.activeSelf){
			_Tra.gameObject.SetActive(true);
		}

		// Removing a running tween drops the earlier countdown, so it cannot hide the effect
		// early, and the delay restarts from this call.
		iTween _iTween = _Tra.GetComponent<iTween> ();
		if(_iTween!=null){
			Destroy(_iTween);
		}
		// The tweened values are ignored. The tween only waits _Timer seconds, then calls
		// ItweenFinshed on this object with the effect transform.
		iTween.ValueTo (_Tra.gameObject,iTween.Hash(
			"from",0,
			"to",100,
			"onupdate","Lerp",
			"time",_Timer,
			"oncomplete","ItweenFinshed",
			"oncompletetarget",gameObject,
			"oncompleteparams",_Tra
		));
	}

	private void Lerp(int _Value){}
	/// <summary>
	/// Public so the tween's completion message can reach it; it switches off whichever effect the
	/// tween was started for.
	/// </summary>
	public void ItweenFinshed(Transform _Tra){
		_Tra.gameObject.SetActive (false);
	}
}
