/*
 * Gives the screens shown before a match one place to get one-shot NGUI particle effects. Awake
 * publishes the instance through the static Instance field. Each Play method passes one fixed
 * eParticleType and the caller's transform to ParticleSingleton.Instance.ParticleInstantiatOnNGUI,
 * which creates the effect; the class keeps no other state.
 */
using UnityEngine;

public class BeforeGameParticleCtr : MonoBehaviour {
	/// <summary>
	/// Every Awake overwrites this, so with several copies the last one awakened is the one callers
	/// reach.
	/// </summary>
	public static BeforeGameParticleCtr Instance;

	void Awake(){
		Instance = this;
	}

	void Start () {
		Init ();	
	}
	private void Init(){
	}

    /* 播放枪升级 模型选择 关卡模式 一人幸运 无尽模式选择特效 */
    public void PlayGunAddLevel(Transform _Tra){
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eGunAddLevel, _Tra);
    }
    public void PlayCarBuyHanger(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eCarBuyHanger, _Tra);
    }
    public void PlayIndianaStart(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eIndianaStart, _Tra);
    }
    public void PlayPlotModeSelect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.ePlotModeSelect, _Tra);
    }
    public void PlayCarEndLessModeSelect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eCarEndLessModeSelect, _Tra);
    }
    public void PlayGunEndLessModeSelect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eGunEndLesModeSelect, _Tra);
    }
    public void PlayButtonOnClickSelect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eButtonOnClick, _Tra);
    }
}
