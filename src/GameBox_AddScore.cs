/*
 * Handles a shootable score box. The first ApplyDamage rolls a gun chest reward, adds the box's
 * score, hides every child renderer, and plays a sound and an effect.
 */
using UnityEngine;
using System;

public class GameBox_AddScore : MonoBehaviour {
    public GameBoxEntity MyGameBoxEntity;

	private Transform _effectPoint;
	private Renderer[] _rendererArray;
    private GameBox_AddScores_AudioCtr _audioCtr;
	private bool _isShooted = false;

	private void Awake() {
		_effectPoint = transform.FindChild("EffectPoint").transform;
		_rendererArray = GetComponentsInChildren<Renderer>();
        _audioCtr = gameObject.AddComponent<GameBox_AddScores_AudioCtr>();
	}

    private void Start() {
        // Throws KeyNotFoundException when the entity table has no GameBox_AddScore entry.
        MyGameBoxEntity = GameSingleton.Instance.dicGameBoxEntity["GameBox_AddScore"];
    }

    public void ApplyDamage() {
		// The box stays in the scene with its renderers off, so this flag is the only thing that
		// stops later hits from scoring again.
		if (!_isShooted) {
			ChestArgs tmpArgs1 = ChestSingleton.Instance.StartGetChest(eCarOrGun.eGun);
			if (tmpArgs1.Success) {
			    PropEntity tmpEntity1 = HeroEntity.Instance.GetPropEntity(tmpArgs1.PropResName);
			    PaySingleton.Instance.UseCoinBuyPropNoMoney(tmpEntity1,tmpArgs1.Count);
				

			    InfoSingleton.Instance.Add("Diamonds" + tmpEntity1.Name + " *" + tmpArgs1.Count,Color.red);

			    GameManager.Instance.GameUIController.UpdatePropNum();
			}else {
			    
			}
            ScoreDynSingleton.Instance.AddScore(MyGameBoxEntity.Score,transform.position,Color.red);
			GunController.Instance.AddScoreGoInvokeMethod(MyGameBoxEntity.Score);
            HeroEntity.Instance.GunModeShootAddScoreNum++;

			foreach (Renderer r in _rendererArray) {
				r.enabled = false;
			}
			_audioCtr.PlayClip();
			GunParticlesCtr.Instance.PlayAddScoresEffect(_effectPoint);
			_isShooted = true;
		}
	}
}
