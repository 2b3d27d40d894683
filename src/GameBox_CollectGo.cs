/*
 * Rewards the player when a collider whose parent is tagged Player enters the trigger. It rolls a
 * car chest, adds a double-kill count, scores through the car controller, bumps a counter, plays a
 * sound and destroys the box.
 */
using UnityEngine;
using System;
public class GameBox_CollectGo : MonoBehaviour {
    public GameBoxEntity MyGameBoxEntity;

    private GameBox_CollectGo_AudioCtr _clipCtr;

    private void Start() {
        MyGameBoxEntity = GameSingleton.Instance.dicGameBoxEntity["GameBox_CollectGo"];

        _clipCtr = gameObject.AddComponent<GameBox_CollectGo_AudioCtr>();
    }

	private void OnTriggerEnter(Collider _Other) {
        // The tag is checked on the parent, so the player's child colliders trigger this. A Bullet
        // hit does nothing.
        if (_Other.transform.parent != null && _Other.transform.parent.tag == "Player") {
            ChestArgs tmpArgs = ChestSingleton.Instance.StartGetChest(eCarOrGun.eCar);
            if (tmpArgs.Success) {
                PropEntity tmpEntity = HeroEntity.Instance.GetPropEntity(tmpArgs.PropResName);
                PaySingleton.Instance.UseCoinBuyPropNoMoney(tmpEntity,tmpArgs.Count);
                InfoSingleton.Instance.Add("Diamonds" + tmpEntity.Name + " *" + tmpArgs.Count,Color.red);

                GameManager.Instance.GameUIController.UpdatePropNum();
            }else {
            }
            DoubleKillSingleton.Instance.AddDoubleNum(eDoubleKillType.eCollectGo,1);

            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.HitCollectGoMethod(MyGameBoxEntity.Score);

            HeroEntity.Instance.CarModeCollectGoNum++;

            _clipCtr.PlayClip();
            // Destroying the box stops a second trigger from scoring.
            Destroy(this.gameObject);
		}else if(_Other.tag == "Bullet") {
			
		}
	}
}
