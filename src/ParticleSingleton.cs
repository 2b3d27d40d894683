/*
 * Loads effect prefabs from Resources on demand, keeps one per eParticleType, and clones them into
 * the scene. Every public effect getter passes a fixed resource path, a loop flag and a lifetime
 * in seconds to GetTheEffectPrefab. That method loads the prefab or reuses the cached one, then
 * writes those two settings onto its TheEffectCtr before returning it. GetEffectPrefab maps an
 * eParticleType to its getter. The ParticleInstantiate family clones that prefab and places it
 * under a transform, at a world point, or on the NGUI layer. The cache lives in the single shared
 * instance reached through Instance, and nothing in this class removes entries from it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效管理。用效果瞬间就实例化，还是一定要出现某种状态，才实例化。
/// 如果是用使用先实例化对象，然后需要使用的情况，再把光效移过去。
/// 这个需要单独写功能，并判断是每种特效到什么情况下才出现，不能由系统的消息返还进行判定。
/// </summary>
public class ParticleSingleton
{
    /// <summary>
    /// Maps each effect type to the prefab asset loaded for it. An entry is added the first time
    /// its type is requested and reused afterwards. The dictionary is public, so other code can
    /// also read or change it directly.
    /// </summary>
    public Dictionary<eParticleType, GameObject> ParticleDic = new Dictionary<eParticleType, GameObject>();

    /// <summary>
    /// Private, so the only instance is the one the nested holder builds.
    /// </summary>
    private ParticleSingleton()
    {
        Init(); 
    }

    /// <summary>
    /// Nested holder class. The runtime initialises its static field only when the holder is first
    /// touched, so the singleton is built on the first read of Instance. Type initialisation also
    /// guarantees a single instance under concurrent first access.
    /// </summary>
    private class GetSingleton
    {
        public static readonly ParticleSingleton ins = new ParticleSingleton();
    }

    public static ParticleSingleton Instance
    {
        // Every caller gets the same object, and with it the same prefab cache.
        get { return GetSingleton.ins; }
    } 

    private void Init()
    {
    }

    #region 公用

    /// <summary>
    /// 公用的特效实例化,粒子是世界根节点的子节点。
    /// </summary>
    /// <param name="_eParticleType">粒子类型</param>
    public GameObject ParticleInstantiate(eParticleType _eParticleType, Transform _Tra)
    {
        GameObject TempGO = null;
        // Any exception from loading, cloning or placing is logged rather than thrown, and the
        // caller then gets null. For example, an eParticleType with no case in GetEffectPrefab
        // yields a null prefab, Object.Instantiate rejects it, and this method returns null.
        try
        { 
            TempGO =  InstantiateTheEffect(_eParticleType);  
            // World position and rotation are copied first. Assigning transform.parent afterwards
            // keeps the world pose and world scale, so the effect sits on _Tra's origin but keeps
            // the prefab's own size rather than taking on the parent's scale.
            TempGO.transform.position = _Tra.position;
            TempGO.transform.rotation = _Tra.rotation;
            TempGO.transform.parent = _Tra;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }

        // Null whenever the try block failed before the clone was created.
        return TempGO;
    }

    /// <summary>
    /// 通过指定的位置特效实例化。
    /// </summary>
    /// <param name="_eParticleType">粒子类型</param>
    public GameObject ParticleInstantiateOnWorld(eParticleType _eParticleType,  Vector3 _Pos)
    {
        GameObject TempGO = null;
        // Same error handling as ParticleInstantiate. The clone keeps the prefab's rotation and
        // gets no parent, so it stays at the scene root at _Pos.
        try
        {
            TempGO = InstantiateTheEffect(_eParticleType);  
            TempGO.transform.position = _Pos;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }

        return TempGO;
    }
     
    /// <summary>
    /// NGUI特效实例化，这种是网NGUI层上面添加特效
    /// </summary>
    /// <param name="_eParticleType">粒子类型</param>
    public GameObject ParticleInstantiatOnNGUI(eParticleType _eParticleType, Transform _Tra)
    {
        // Unlike the two methods above there is no try/catch here, so a null prefab or a null _Tra
        // raises the exception to the caller instead of returning null.
        GameObject TempGO = InstantiateTheEffect(_eParticleType);
        TempGO.transform.position = _Tra.position;
        TempGO.transform.rotation = _Tra.rotation;
        // Setting the parent after the world pose keeps the prefab's world scale, as in
        // ParticleInstantiate.
        TempGO.transform.parent = _Tra.transform;


        // LayerMask.NameToLayer returns -1 when no layer named NGUI is defined in the project's
        // layer settings.
        int nguiLayer = LayerMask.NameToLayer("NGUI");
        // GetComponentsInChildren returns the root transform as well as its descendants. With the
        // default argument it skips inactive children, so only the active parts of the effect are
        // moved.
        Transform[] childTransforms = TempGO.GetComponentsInChildren<Transform>();

        // Cameras select what they draw by layer, so the whole hierarchy is moved to let whichever
        // camera renders the NGUI layer draw every part of the effect.
        foreach (Transform childTransform in childTransforms)
        { 
            childTransform.gameObject.layer = nguiLayer;
        }

        return TempGO;
    }

    /// <summary>
    /// NGUI特效实例化，这种是网NGUI层上面添加特效
    /// </summary>
    /// <param name="_eParticleType">粒子类型</param>
    public GameObject ParticleInstantiatOnNGUITwo(eParticleType _eParticleType, Transform _Tra)
    {
        // Parenting first and then resetting localPosition and localScale makes the effect inherit
        // the parent's full transform. It centres on _Tra and takes on _Tra's scale, whereas
        // ParticleInstantiatOnNGUI keeps the prefab's world scale. For example, under a widget
        // with world scale 0.5 the clone here has world scale 0.5.
        GameObject TempGO = InstantiateTheEffect(_eParticleType);
        TempGO.transform.parent = _Tra.transform;
        TempGO.transform.localPosition = Vector3.zero;
        TempGO.transform.localScale = Vector3.one;

        int nguiLayer = LayerMask.NameToLayer("NGUI");
        Transform[] childTransforms = TempGO.GetComponentsInChildren<Transform>();

        foreach (Transform childTransform in childTransforms)
        {
            childTransform.gameObject.layer = nguiLayer;
        }

        return TempGO;
    }

    /// <summary>
    /// NGUI特效实例化，这种是网NGUI层上面添加特效
    /// </summary>
    /// <param name="_eParticleType">粒子类型</param>
    public GameObject ParticleInstantiatOnNGUITwo(eParticleType _eParticleType, Transform _Tra, Vector3 _Pos, int _Width, int _Height)
    {
        // Placement and layer handling are the same as in the two-argument overload.
        GameObject TempGO = InstantiateTheEffect(_eParticleType);
        TempGO.transform.parent = _Tra;
        TempGO.transform.localPosition = Vector3.zero;
        TempGO.transform.localScale = Vector3.one;

        int nguiLayer = LayerMask.NameToLayer("NGUI");
        Transform[] childTransforms = TempGO.GetComponentsInChildren<Transform>();

        foreach (Transform childTransform in childTransforms)
        {
            childTransform.gameObject.layer = nguiLayer;
        }

        return TempGO;
    }


    private GameObject InstantiateTheEffect(eParticleType _eParticleType)
    {
        // Each call goes through GetEffectPrefab and so reapplies that type's loop flag and
        // lifetime before cloning. The as cast is needed because this Object.Instantiate overload
        // returns Object, and it yields null if the returned object is not a GameObject.
        return Object.Instantiate(GetEffectPrefab(_eParticleType)) as GameObject;
    } 
    #endregion

    #region 车辆的相关特效，也要其它涉及车辆的效果添加在这里
    /// <summary>
    /// 获取车辆的车尾气效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetCarDriftEffect()
    {
        // Non-looping with lifetime 3, so each drift smoke clone destroys itself 3 seconds after
        // its Start runs.
        return GetTheEffectPrefab(eParticleType.eCarDrift, "AllEffects/Car/Efx_Smoke 3", false, 3);
    }

    /// <summary>
    /// 获取车辆的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetMachineGunEffect( )
    {
        // Same settings as the drift smoke: no loop, destroyed after 3 seconds.
        return GetTheEffectPrefab(eParticleType.eMachineGun, "AllEffects/Car/EFX_WMF", false, 3);
    }

    /// <summary>
    /// 玩家的无敌特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetPlayerGodEffect()
    {
        // The invincibility effect also times out after 3 seconds, because IsLoop is false.
        return GetTheEffectPrefab(eParticleType.ePlayerGod, "AllEffects/Car/EFX_E L", false, 3);
    }

    /// <summary>
    /// 获取吃道具的特效，这个要改到道具类型的类里面去，用效果的类型去查找特效。
    /// </summary>
    /// <returns></returns>
    public GameObject GetEatPropEffect()
    {
        // Loaded once under eEatProp, then reused from the cache on later pickups.
        return GetTheEffectPrefab(eParticleType.eEatProp, "AllEffects/Car/Efx_EatNitro", false, 3);
    }

    /// <summary>
    /// 获取撞击其它物品时的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetHitOtherGoEffect()
    {
        // Lifetime 1, so a crash flash is destroyed one second after it starts, a third as long as
        // the effects here that use 3.
        return GetTheEffectPrefab(eParticleType.eHitOtherGo, "AllEffects/Car/Efx_CrashFire", false, 1);
    }

    /// <summary>
    /// 获取车辆死亡爆炸的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetCarDeadBoomEffect()
    {
        // OrangeDiscFX 3 sits outside the Car folder and is requested under many different types
        // in this class, each with its own cache key.
        return GetTheEffectPrefab(eParticleType.eCarDeadBoom, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 获取车辆恢复生命状态的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetCarBackToLifeEffect()
    {
        // Non-looping, 3 seconds.
        return GetTheEffectPrefab(eParticleType.eCarBackToLife, "AllEffects/Car/EFX_BFD", false, 3);
    }

    /// <summary>
    /// 启动过程中车辆拖尾的效果
    /// </summary>
    /// <param name="_ResName"></param>
    /// <returns></returns>
    public GameObject GetSmokingEffect(string _ResName)
    {
        // The path is fixed regardless of the car, and the clone lives for 3 seconds.
        return GetTheEffectPrefab(eParticleType.eSmoking, "AllEffects/Car/Efx_NitroFire", false, 3);
    } 

    /// <summary>
    /// 获取碰撞的爆炸光效
    /// </summary>
    /// <returns></returns>
    public GameObject GetAirPokingEffect()
    {
        // Uses the same prefab and settings as eCarDeadBoom, so requesting either one leaves the
        // shared prefab configured identically.
        return GetTheEffectPrefab(eParticleType.eAirPoking, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 车辆拾取物品的时候的效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetCollectGoEffect()
    {
        return GetTheEffectPrefab(eParticleType.eCollectGo, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    #endregion

    #region 枪械降落伞相关的特效，也要其它枪械和降落伞的效果添加在这里

    /// <summary>
    /// 获取枪械的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetGunBackToLifeEffect()
    {
        // Also OrangeDiscFX 3 with no loop and a 3-second lifetime.
        return GetTheEffectPrefab(eParticleType.eGunBackToLife, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 获取车辆的时间炸弹状态的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetTimerBoomEffect()
    {
        // A timer bomb effect that is not looping; any longer display needs another clone after it
        // is destroyed.
        return GetTheEffectPrefab(eParticleType.eTimerBoom, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 获取车辆的能力增量的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetAbilityIntensiveEffect()
    {
        return GetTheEffectPrefab(eParticleType.eAbilityIntensive, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    #endregion

    #region NPC相关

    /// <summary>
    /// NPC的普通子弹攻击到玩家身上的效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCNormalApplyDamageEffect()
    {
        // The first effect requested from the Gun folder in this group, destroyed 3 seconds after
        // start.
        return GetTheEffectPrefab(eParticleType.eNPCNormalApplyDamage, "AllEffects/Gun/EFX_bp", false, 3);
    }

    /// <summary>
    /// NPC的子弹爆头效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCHitHeadApplyDamageEffect()
    {
        // Headshot effect with the same lifetime as the normal hit, 3 seconds.
        return GetTheEffectPrefab(eParticleType.eNPCHitHeadApplyDamage, "AllEffects/Gun/EFX_Hit_Misc_E_Skull", false, 3);
    }

    #endregion

    #region 枪械道具特效相关
    /// <summary>
    /// 开枪火烧得灰太狼的效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetShootingFireEffect()
    {
        // No loop, 3-second lifetime.
        return GetTheEffectPrefab(eParticleType.eShootingFire, "AllEffects/Gun/EFX_IMF", false, 3);
    }

    /// <summary>
    /// 开枪喷火喷飞碟的效果(降落伞)
    /// </summary>
    /// <returns></returns>
    public GameObject GetShootingPlaneEffect()
    {
        return GetTheEffectPrefab(eParticleType.eShootingPlane, "AllEffects/Gun/EFX_WBC", false, 3);
    }

    /// <summary>
    /// 吃道具加分的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetAddScoreEffect()
    {
        // Lifetime 1, so the score shield clone is gone one second after it starts.
        return GetTheEffectPrefab(eParticleType.eAddScore, "AllEffects/Gun/Efx_Shield",false,1);
    }

    /// <summary>
    /// NPC玩家的普通子弹的枪口的待机的播放特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCNormalAttackEffect()
    {
        // The same EFX_CA prefab from the Gun folder is used by the four NPC attack and bomb types
        // below. They all apply identical settings, so the order of their requests makes no
        // difference.
        return GetTheEffectPrefab(eParticleType.eNPCNormalAttack, "AllEffects/Gun/EFX_CA", false, 3);
    }

    /// <summary>
    /// NPC玩家播放武器武器塔子弹的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCWeaponAttackEffect()
    {
        return GetTheEffectPrefab(eParticleType.eNPCWeaponAttack, "AllEffects/Gun/EFX_CA", false, 3);
    }

    /// <summary>
    /// NPC的炸弹攻击特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCBoomAttackEffect()
    {
        return GetTheEffectPrefab(eParticleType.eNPCBoomAttack, "AllEffects/Gun/EFX_CA", false, 3);
    }

    /// <summary>
    /// NPC的炸弹爆炸的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCBoomEffect()
    {
        return GetTheEffectPrefab(eParticleType.eNPCBoom, "AllEffects/Gun/EFX_CA", false, 3);
    }

    #endregion

    /// <summary>
    /// 获取玩家换子弹的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetGunChangeBulletEffect()
    {
        // Lifetime 1, matching the short crash and score effects.
        return GetTheEffectPrefab(eParticleType.eGunChangeBullet, "AllEffects/Gun/EFX_sparks", false, 1);
    }

    /// <summary>
    /// 得到爆炸特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetBoomEffect()
    {
        // OrangeDiscFX 3 again, non-looping, 3 seconds.
        return GetTheEffectPrefab(eParticleType.eBoom, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 得到扣血的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetMinusHpEffect()
    {
        // Shares Common/EFX_CA with eHpVeryLow but sets IsLoop to false with lifetime 3.
        return GetTheEffectPrefab(eParticleType.eMinusHp, "AllEffects/Common/EFX_CA", false, 3);
    } 

    /// <summary>
    /// Hp很少的红色循环特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetHpVeryLowEffect()
    {
        // Same prefab path as eMinusHp, but looping. After an eMinusHp request the shared prefab
        // has IsLoop false; a later eHpVeryLow request flips it to true. Clones made after that
        // never time out and persist until other code removes them.
        return GetTheEffectPrefab(eParticleType.eHpVeryLow, "AllEffects/Common/EFX_CA", true, 3);
    }

    /// <summary>
    /// 通关特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetPassGameEffect()
    {
        // EFX_Button is shared by the pass, fail and button-click types.
        return GetTheEffectPrefab(eParticleType.ePassGame, "AllEffects/Common/EFX_Button", false, 3);
    }

    /// <summary>
    /// 失败的游戏的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetFailGameEffect()
    {
        return GetTheEffectPrefab(eParticleType.eFailGame, "AllEffects/Common/EFX_Button", false, 3);
    }

    /// <summary>
    /// 按钮的点击效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetButtonOnClickEffect()
    {
        // Lifetime 2 for click feedback. Pass and fail use 3 on the same EFX_Button prefab, so the
        // most recent of these requests decides the lifetime that new clones copy.
        return GetTheEffectPrefab(eParticleType.eButtonOnClick, "AllEffects/Common/EFX_Button", false, 2);
    }

    /// <summary>
    /// 滚动条数值改变的时候的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetSilderValueEffect()
    {
        // Lifetime 2, like the button click.
        return GetTheEffectPrefab(eParticleType.eSilderVaule, "AllEffects/Common/EFX_M3DP", false, 2);
    }

    #region 地图模式相关

    /// <summary>
    /// 获取地图模式的当前最高关卡的普通关卡的发光特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetMapCurrentMaxLevelNormalEffect()
    {
        // Looping map highlights get no timed destruction; each clone remains until other code
        // destroys or hides it.
        return GetTheEffectPrefab(eParticleType.eMapCurrentNormalMaxLevel, "AllEffects/BeforeInGame/MapEffect_NormalEffect", true, 3);
    }

    /// <summary>
    /// 获取地图模式的当前最高关卡的特殊关卡的发光特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetMapCurrentMaxLevelSpecialEffect() 
    {
        // Looping, like the other map effects.
        return GetTheEffectPrefab(eParticleType.eMapCurrentSpecialMaxLevel, "AllEffects/BeforeInGame/MapEffect_Sp_Open", true, 3);
    }

    /// <summary>
    /// 获取地图上带有特殊关卡的无金币的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetMapSpecialEffect()
    {
        // Looping marker for special levels that are not yet open.
        return GetTheEffectPrefab(eParticleType.eMapSpecialEffect, "AllEffects/BeforeInGame/MapEffect_Sp_NoOpen", true, 3);
    } 
    #endregion

    #region 枪械，车辆 相关

    /// <summary>
    /// 枪械的级别升级  的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetGunAddLevelEffect()
    {
        // OrangeDiscFX 3, non-looping, 3 seconds.
        return GetTheEffectPrefab(eParticleType.eGunAddLevel, "AllEffects/OrangeDiscFX 3", false, 3);
    }

    /// <summary>
    /// 玩家在车辆列表上购买车时候的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetCarBuyHangerEffect()
    {
        // Same prefab and settings as the gun level-up effect.
        return GetTheEffectPrefab(eParticleType.eCarBuyHanger, "AllEffects/OrangeDiscFX 3", false, 3);
    }
     
    #endregion

    #region 叠彩乐，赛程车开始，结束 相关
    /// <summary>
    /// 叠彩乐，赛程车开始的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetIndianaStartEffect()
    {
        // Start and end effects share one prefab with identical settings.
        return GetTheEffectPrefab(eParticleType.eIndianaStart, "AllEffects/OrangeDiscFX 3", false, 3);
    }


    /// <summary>
    /// 叠彩乐，赛程车结束的特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetIndianaEndEffect()
    {
        return GetTheEffectPrefab(eParticleType.eIndianaEnd, "AllEffects/OrangeDiscFX 3", false, 3);
    }
    #endregion

    #region 通用特效
    /// <summary>
    /// 获取剧情模式的选项效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetPlotModeSelectEffect()
    {
        // The three mode-selection types share EFX_SAD with identical settings (no loop, lifetime
        // 1).
        return GetTheEffectPrefab(eParticleType.ePlotModeSelect, "AllEffects/BeforeInGame/EFX_SAD", false, 1);
    }

    /// <summary>
    /// 获取无尽车辆的选项效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetCarEndLessModeSelectEffect()
    {
        return GetTheEffectPrefab(eParticleType.eCarEndLessModeSelect, "AllEffects/BeforeInGame/EFX_SAD", false, 1);
    }

    /// <summary>
    /// 获取枪械的无尽选项效果
    /// </summary>
    /// <returns></returns>
    public GameObject GetGunEndLesModeSelectEffect()
    { 
        // Same prefab and one-second lifetime as the other two mode-selection effects.
        return GetTheEffectPrefab(eParticleType.eGunEndLesModeSelect, "AllEffects/BeforeInGame/EFX_SAD", false, 1);
    }
    #endregion

    /// <summary>
    /// 获取一个特效
    /// </summary>
    /// <param name="_eParticleType"></param>
    /// <param name="_Path"></param>
    /// <param name="_IsLoop"></param>
    /// <param name="_SurivalTime"></param>
    /// <returns></returns>
    private GameObject GetTheEffectPrefab(eParticleType _eParticleType, string _Path,bool _IsLoop, float _SurivalTime)
    {
        GameObject TheEffectGO = null;
         
        // The first request for a type loads from a Resources folder and caches the result; later
        // requests skip the load. The cache is keyed by type, not path, so two types with the same
        // path get separate entries that both refer to whatever Resources.Load returned for that
        // path.
        if (!ParticleDic.ContainsKey(_eParticleType))
        {
            // Resources.Load returns null when nothing exists at the path, and that null is cached
            // too. The GetComponent call below then throws NullReferenceException on this request
            // and on every later request for the type.
            TheEffectGO = Resources.Load(_Path) as GameObject;
             

            ParticleDic.Add(_eParticleType, TheEffectGO);
        }
        else
        {
            TheEffectGO = ParticleDic[_eParticleType];
        }

        // Several types can load the same prefab, so this type's settings go on it at every
        // request, just before the caller instantiates it.
        TheEffectCtr EffectCtr = TheEffectGO.GetComponent<TheEffectCtr>();
        // A prefab without the controller gets one added, so every clone made from it carries a
        // TheEffectCtr that schedules or skips its own destruction.
        if (EffectCtr == null)
        {
            EffectCtr = TheEffectGO.AddComponent<TheEffectCtr>();
        }

        // Object.Instantiate copies these public fields into each clone, so the values written
        // here are the ones the clone reads in its Start. SurivalTime is in seconds and is passed
        // on to WaitForSeconds.
        EffectCtr.IsLoop = _IsLoop;
        EffectCtr.SurivalTime = _SurivalTime;
           
        return TheEffectGO;
    }

    /// <summary>
    /// 根据不同的类型去得到对于的特效
    /// </summary>
    /// <param name="_eParticleType"></param>
    /// <param name="_CarResName"></param>
    /// <returns></returns>
    public GameObject GetEffectPrefab(eParticleType _eParticleType, string _CarResName = "")
    {
        // Stays null for any eParticleType without a case below, and Object.Instantiate then fails
        // on it.
        GameObject TheEffectGO = null;

        // A plain dispatch: each case calls the getter that holds that type's path, loop flag and
        // lifetime. Adding a new effect therefore needs both a getter and a case here.
        switch (_eParticleType)
        { 
            case eParticleType.eAbilityIntensive:
                TheEffectGO = GetAbilityIntensiveEffect();
                break;
            case eParticleType.eAddScore:
                TheEffectGO = GetAddScoreEffect();
                break;
            case eParticleType.eAirPoking:
                TheEffectGO = GetAirPokingEffect();
                break; 
            case eParticleType.eBoom:
                TheEffectGO = GetBoomEffect();
                break;
            case eParticleType.eCarBackToLife:
                TheEffectGO = GetCarBackToLifeEffect();
                break; 
            case eParticleType.eCarBuyHanger:
                TheEffectGO = GetCarBuyHangerEffect();
                break;
            case eParticleType.eCarDeadBoom:
                TheEffectGO = GetCarDeadBoomEffect();
                break;
            case eParticleType.eCarEndLessModeSelect:
                TheEffectGO = GetCarEndLessModeSelectEffect();
                break;
            case eParticleType.eCollectGo:
                TheEffectGO = GetCollectGoEffect();
                break;
            case eParticleType.eEatProp:
                TheEffectGO = GetEatPropEffect();
                break;
            case eParticleType.eFailGame:
                TheEffectGO = GetFailGameEffect();
                break; 
            case eParticleType.eGunAddLevel:
                TheEffectGO = GetGunAddLevelEffect();
                break;
            case eParticleType.eGunBackToLife:
                TheEffectGO = GetGunBackToLifeEffect();
                break;
            case eParticleType.eGunEndLesModeSelect:
                TheEffectGO = GetGunEndLesModeSelectEffect();
                break;
            case eParticleType.eHitOtherGo:
                TheEffectGO = GetHitOtherGoEffect();
                break;
            case eParticleType.eHpVeryLow:
                TheEffectGO = GetHpVeryLowEffect();
                break;
            case eParticleType.eIndianaEnd:
                TheEffectGO = GetIndianaEndEffect();
                break;
            case eParticleType.eIndianaStart:
                TheEffectGO = GetIndianaStartEffect();
                break;
            case eParticleType.eMachineGun:
                TheEffectGO = GetMachineGunEffect();
                break;
            case eParticleType.eMinusHp:
                TheEffectGO = GetMinusHpEffect();
                break;
            case eParticleType.eNPCBoom:
                TheEffectGO = GetNPCBoomEffect();
                break;
            case eParticleType.eNPCBoomAttack:
                TheEffectGO = GetNPCBoomAttackEffect();
                break;
            case eParticleType.eNPCHitHeadApplyDamage:
                TheEffectGO = GetNPCHitHeadApplyDamageEffect();
                break;
            case eParticleType.eNPCNormalApplyDamage:
                TheEffectGO = GetNPCNormalApplyDamageEffect();
                break;
            case eParticleType.eNPCNormalAttack:
                TheEffectGO = GetNPCNormalAttackEffect();
                break;
            case eParticleType.eNPCWeaponAttack:
                TheEffectGO = GetNPCWeaponAttackEffect();
                break;
            case eParticleType.ePassGame:
                TheEffectGO = GetPassGameEffect();
                break;
            case eParticleType.ePlayerGod:
                TheEffectGO = GetPlayerGodEffect();
                break;
            case eParticleType.ePlotModeSelect:
                TheEffectGO = GetPlotModeSelectEffect();
                break;
            case eParticleType.eShootingFire:
                TheEffectGO = GetShootingFireEffect();
                break;
            case eParticleType.eSmoking:
                // This is the only case that forwards _CarResName.
                TheEffectGO = GetSmokingEffect(_CarResName);
                break;
            case eParticleType.eTimerBoom:
                TheEffectGO = GetTimerBoomEffect();
                break;



            case eParticleType.eMapCurrentNormalMaxLevel:
                TheEffectGO = GetMapCurrentMaxLevelNormalEffect();
                break;
            case eParticleType.eMapCurrentSpecialMaxLevel:
                TheEffectGO = GetMapCurrentMaxLevelSpecialEffect();
                break;
            case eParticleType.eMapSpecialEffect:
                TheEffectGO = GetMapSpecialEffect();
                break;

            case eParticleType.eCarDrift:
                TheEffectGO = GetCarDriftEffect();
                break;



            case eParticleType.eButtonOnClick:
                TheEffectGO = GetButtonOnClickEffect();
                break;
            case eParticleType.eShootingPlane:
                TheEffectGO = GetShootingPlaneEffect();
                break;
            case eParticleType.eSilderVaule:
                TheEffectGO = GetSilderValueEffect();
                break;
            case eParticleType.eGunChangeBullet:
                TheEffectGO = GetGunChangeBulletEffect();
                break;
        }

        // The prefab asset itself, not a clone; callers that change it change the cached object
        // shared by every later request.
        return TheEffectGO;
    } 
}
