/*
 * Singleton controller for gun and NPC effects. Awake stores itself in Instance and finds its
 * child effect points, hiding them. Hit effects go by position to PoolCtr, and score and NPC
 * explosion effects go to ParticleSingleton. The gun shooting effect is switched on and off
 * directly. The ability effect is shown through ShowTheParticle, which uses an iTween as a timer
 * and hides the effect through ItweenFinshed.
 */
using UnityEngine;

public class GunParticlesCtr : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so callers that run before this object wakes see null, and a later instance
    /// overwrites it.
    /// </summary>
    public static GunParticlesCtr Instance;
    int _width;
    int _height;
    Transform _effectPoint;

    Transform _npcNormalAttackPoint;
    Transform _npcWeaponAttackPoint;
    Transform _npcBoomAttackPoint;

    Transform _gunShootEffectPoint;

    Transform _abilityIntensivePoint;



    void Awake()
    {
        Instance = this;
        Init();
    }

    void Init()
    {

        // Paths are relative to this object. If a child is missing, FindChild gives null and
        // reading .transform throws, leaving the later points unset.
        _effectPoint = transform.FindChild("EffectPoint").transform;

        _npcNormalAttackPoint = transform.FindChild("EffectPoint/NormalAttack").transform;
        _npcWeaponAttackPoint = transform.FindChild("EffectPoint/WeaponAttack").transform;
        _npcBoomAttackPoint = transform.FindChild("EffectPoint/BoomAttack").transform;

        _gunShootEffectPoint = transform.FindChild("EffectPoint/GunShootingEffect/EFX_IMF").transform;
        _abilityIntensivePoint = transform.FindChild("EffectPoint/AbilityIntensiveEffect/EFX_impact_ring").transform;

        // Hidden at start so each effect appears only when a Play method turns it on.
        _npcNormalAttackPoint.gameObject.SetActive(false);
        _npcWeaponAttackPoint.gameObject.SetActive(false);
        _npcBoomAttackPoint.gameObject.SetActive(false);

        _gunShootEffectPoint.gameObject.SetActive(false);
        _abilityIntensivePoint.gameObject.SetActive(false);
    }



    /// <summary>
    /// 打中浮空物体或npc时候的粒子
    /// </summary>
    public void PlayShootPlane(Vector3 _Pos)
    {
        PoolCtr.Instance.GetShootingPlaneParticle(_Pos);

    }

    /// <summary>
    /// 打中地面的粒子
    /// </summary>
    public void PlayShootFire(Vector3 _Pos)
    {

        PoolCtr.Instance.GetShootingFireParticle(_Pos);
        
    }

    /// <summary>
    /// 打中npc
    /// </summary>
    public void PlayNPCNormalDamage(Vector3 _Pos)
    {

        PoolCtr.Instance.GetShootingNPCNormalParticle(_Pos);
    }

    /// <summary>
    /// 打中头部粒子
    /// </summary>
    public void PlayNPCHitHeadDamage(Vector3 _Pos)
    {


        PoolCtr.Instance.GetShootingNPCHitHeadParticle(_Pos);
    }



    /// <summary>
    /// 玩家加分效果
    /// </summary>
    public void PlayAddScoresEffect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiate(eParticleType.eAddScore, _Tra);

    }

    /// <summary>
    /// 玩家强化时候效果
    /// </summary>
    public void PlayAbiilityIntEffect()
    {
        // Shows the impact ring for 2.5 seconds before ItweenFinshed hides it again.
        ShowTheParticle(_abilityIntensivePoint, 2.5f);
    }

    /// <summary>
    /// npc普通攻击时候效果
    /// </summary>
    public void PlayNPCNormalAttackEffect()
    {

    }

    /// <summary>
    /// npc武器攻击时候效果
    /// </summary>
    public void PlayNPCWeaponAttackEffect()
    {

    }

    /// <summary>
    /// npc爆炸攻击时候效果
    /// </summary>
    public void PlayNPCBoomAttackEffect()
    {

    }

    /// <summary>
    /// npc爆炸效果
    /// </summary>
    public void PlayNPCBoomEffect(Transform _Tra)
    {
        ParticleSingleton.Instance.ParticleInstantiatOnNGUI(eParticleType.eNPCBoom,_Tra);
    }



    /// <summary>
    /// 播放gun射击粒子效果
    /// </summary>
    public void PlayGunShootEffect()
    {
        // Stays active until HideGunShootEffect is called, since no timer hides it.
        _gunShootEffectPoint.gameObject.SetActive(true);
    }

    public void HideGunShootEffect()
    {
        _gunShootEffectPoint.gameObject.SetActive(false);
    }

    void ShowTheParticle(Transform _Tra, float _Timer)
    {
        if (!_Tra.gameObject.activeSelf)
        {
            _Tra.gameObject.SetActive(true);
        }
        // Destroys an earlier tween so a repeated call restarts the full duration instead of being
        // hidden early by the old tween's completion.
        iTween _Tween = _Tra.GetComponent<iTween>();

        if (_Tween != null)
        {
            Destroy(_Tween);
        }

        // The 0 to 100 value only measures time. With _Timer 2.5, ItweenFinshed runs on this
        // controller with _Tra after 2.5 seconds.
        iTween.ValueTo(_Tra.gameObject, iTween.Hash(
            "from", 0,
            "to", 100,
            "onupdate", "Lerp",
            "time", _Timer,
            "oncomplete", "ItweenFinshed",
            "oncompletetarget", gameObject,
            "oncompleteparams", _Tra
        ));
    }

    void Lerp(int _Value)
    { }

    /// <summary>
    /// iTween calls this by its name string, so renaming it breaks the oncomplete entry above.
    /// </summary>
    public void ItweenFinshed(Transform _Tra)
    {

        _Tra.gameObject.SetActive(false);
    }
}
