/*
 * Keeps one shared table of audio clips from Resources, filled once when the singleton is created
 * and keyed by each clip's load path. The Get*Clip methods instead build a path from a name and
 * load it on every call, with no caching. Instance goes through a nested class whose static field
 * the runtime sets up before first use, and that creates the object and fills the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundSingleton {
    /// <summary>
    /// Callers index this with the exact path strings added below. A missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<string,AudioClip> AudioClipDic = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Holding the instance in a nested class ties its creation, and so every clip load, to that
    /// class's type initialization, which the runtime runs once and thread-safely.
    /// </summary>
    private class GetGameSoundCtr {
        internal static readonly SoundSingleton ins = new SoundSingleton();
    }

    /// <summary>
    /// Private, so Instance is the only way to get the object.
    /// </summary>
    private SoundSingleton() {
        Init();
    }

    public static SoundSingleton Instance {
        get{
            return GetGameSoundCtr.ins;
        }
    }

    private void Init() {
        InitAllAudioClipRes();
    }

    /// <summary>
    /// Each key is the same string as its Resources path. Dictionary.Add throws on a repeated key,
    /// and an exception here aborts type initialization, after which Instance throws
    /// TypeInitializationException; keys must stay unique. A path with no asset stores null instead
    /// of failing.
    /// </summary>
    private void InitAllAudioClipRes() {
        // Resources.Load searches only assets in Resources folders, with the path given without a
        // file extension.
        AudioClipDic.Add("AllSounds/Sounds/HangerUpgrade/HangerUpgrade",Resources.Load<AudioClip>("AllSounds/Sounds/HangerUpgrade/HangerUpgrade"));
        AudioClipDic.Add("AllSounds/BeforeInGameSounds/Click",Resources.Load<AudioClip>("AllSounds/BeforeInGameSounds/Click"));
        AudioClipDic.Add("AllSounds/BeforeInGameSounds/Popup",Resources.Load<AudioClip>("AllSounds/BeforeInGameSounds/Popup"));
        AudioClipDic.Add("AllSounds/BeforeInGameSounds/get",Resources.Load<AudioClip>("AllSounds/BeforeInGameSounds/get"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/GunGet",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/GunGet"));
        AudioClipDic.Add("AllSounds/Sounds/Car/CarGet",Resources.Load<AudioClip>("AllSounds/Sounds/Car/CarGet"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/GunAddLevel",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/GunAddLevel"));
        AudioClipDic.Add("AllSounds/Sounds/Car/CarAddLevel",Resources.Load<AudioClip>("AllSounds/Sounds/Car/CarAddLevel"));
        AudioClipDic.Add("AllSounds/BeforeInGameSounds/Luck",Resources.Load<AudioClip>("AllSounds/BeforeInGameSounds/Luck"));
        AudioClipDic.Add("AllSounds/BeforeInGameSounds/LUCK2",Resources.Load<AudioClip>("AllSounds/BeforeInGameSounds/LUCK2"));
        AudioClipDic.Add("AllSounds/Sounds/Game/PassGame1",Resources.Load<AudioClip>("AllSounds/Sounds/Game/PassGame1"));
        AudioClipDic.Add("AllSounds/Sounds/Game/HeroDead1",Resources.Load<AudioClip>("AllSounds/Sounds/Game/HeroDead1"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/SurviveModeAtOnceEnd",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/SurviveModeAtOnceEnd"));
        AudioClipDic.Add("AllSounds/Sounds/Car/SpeedModeAtOnceEnd",Resources.Load<AudioClip>("AllSounds/Sounds/Car/SpeedModeAtOnceEnd"));
        AudioClipDic.Add("AllSounds/Sounds/ChangeMode/ChangeMode",Resources.Load<AudioClip>("AllSounds/Sounds/ChangeMode/ChangeMode"));
        AudioClipDic.Add("AllSounds/Sounds/NPC/NPC_Attack",Resources.Load<AudioClip>("AllSounds/Sounds/NPC/NPC_Attack"));
        AudioClipDic.Add("AllSounds/Sounds/NPC/NPC_HitHeadApplyDamage",Resources.Load<AudioClip>("AllSounds/Sounds/NPC/NPC_HitHeadApplyDamage"));
        AudioClipDic.Add("AllSounds/Sounds/NPC_NormalApplyDamage",Resources.Load<AudioClip>("AllSounds/Sounds/NPC_NormalApplyDamage"));
        AudioClipDic.Add("AllSounds/Sounds/NPC/NPC_Walk",Resources.Load<AudioClip>("AllSounds/Sounds/NPC/NPC_Walk"));
        AudioClipDic.Add("AllSounds/Sounds/Obstacle/HitSmall",Resources.Load<AudioClip>("AllSounds/Sounds/Obstacle/HitSmall"));
        AudioClipDic.Add("AllSounds/Sounds/Obstacle/HitBig",Resources.Load<AudioClip>("AllSounds/Sounds/Obstacle/HitBig"));
        AudioClipDic.Add("AllSounds/Sounds/Obstacle/MachineGunSmall",Resources.Load<AudioClip>("AllSounds/Sounds/Obstacle/MachineGunSmall"));
        AudioClipDic.Add("AllSounds/Sounds/Obstacle/MachineGunBig",Resources.Load<AudioClip>("AllSounds/Sounds/Obstacle/MachineGunBig"));
        AudioClipDic.Add("AllSounds/Sounds/Car/Car_CollectGo",Resources.Load<AudioClip>("AllSounds/Sounds/Car/Car_CollectGo"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/GunAddScore",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/GunAddScore"));
        AudioClipDic.Add("AllSounds/Sounds/Boom/Boom",Resources.Load<AudioClip>("AllSounds/Sounds/Boom/Boom"));
        AudioClipDic.Add("AllSounds/Sounds/Car/Car_AddSpeed",Resources.Load<AudioClip>("AllSounds/Sounds/Car/Car_AddSpeed"));
        AudioClipDic.Add("AllSounds/Sounds/Car/Missile",Resources.Load<AudioClip>("AllSounds/Sounds/Car/Missile"));
        AudioClipDic.Add("AllSounds/Sounds/Car/Car_MachineGun",Resources.Load<AudioClip>("AllSounds/Sounds/Car/Car_MachineGun"));
        AudioClipDic.Add("AllSounds/Sounds/Car/Car_CutSpeed",Resources.Load<AudioClip>("AllSounds/Sounds/Car/Car_CutSpeed"));
        AudioClipDic.Add("AllSounds/Sounds/Car/HitNPC",Resources.Load<AudioClip>("AllSounds/Sounds/Car/HitNPC"));
        AudioClipDic.Add("AllSounds/Sounds/Car/HitCarObstacle",Resources.Load<AudioClip>("AllSounds/Sounds/Car/HitCarObstacle"));
        AudioClipDic.Add("AllSounds/Sounds/Car/HitOtherObstacle",Resources.Load<AudioClip>("AllSounds/Sounds/Car/HitOtherObstacle"));
        AudioClipDic.Add("AllSounds/Sounds/Car/EatAddProp",Resources.Load<AudioClip>("AllSounds/Sounds/Car/EatAddProp"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/TimeBoom",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/TimeBoom"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/UseAbility",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/UseAbility"));
        AudioClipDic.Add("AllSounds/Sounds/eGameSound/eMinusHp/Player_MinusHp",Resources.Load<AudioClip>("AllSounds/Sounds/eGameSound/eMinusHp/Player_MinusHp"));
        AudioClipDic.Add("AllSounds/Sounds/HeroDead/HeroDead",Resources.Load<AudioClip>("AllSounds/Sounds/HeroDead/HeroDead"));
        AudioClipDic.Add("AllSounds/Sounds/BackToLife/BackToLife",Resources.Load<AudioClip>("AllSounds/Sounds/BackToLife/BackToLife"));
        AudioClipDic.Add("AllSounds/Sounds/eGameSound/eHpVeryLow/Player_VeryLow",Resources.Load<AudioClip>("AllSounds/Sounds/eGameSound/eHpVeryLow/Player_VeryLow"));
        AudioClipDic.Add("AllSounds/Sounds/eGameSound/eLevelEffectBg/LevelEffectBg",Resources.Load<AudioClip>("AllSounds/Sounds/eGameSound/eLevelEffectBg/LevelEffectBg"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/GunNormalNoBullet",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/GunNormalNoBullet"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/GunSpecialNoBullet",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/GunSpecialNoBullet"));
        AudioClipDic.Add("AllSounds/Sounds/Obstacle/RedOildBoom",Resources.Load<AudioClip>("AllSounds/Sounds/Obstacle/RedOildBoom"));
        AudioClipDic.Add("AllSounds/Sounds/Car/race_useSuper",Resources.Load<AudioClip>("AllSounds/Sounds/Car/race_useSuper"));
        AudioClipDic.Add("AllSounds/Sounds/Gun/ShootPlane",Resources.Load<AudioClip>("AllSounds/Sounds/Gun/ShootPlane"));
    }

    /// <summary>
    /// Loads on every call. The name is joined straight onto EffectBg with no slash, so "Night"
    /// gives AllSounds/Sounds/Car/EffectBgNight/EffectBg. Returns null when there is no asset there
    /// or it is not an AudioClip.
    /// </summary>
    public AudioClip GetEffectBgClip(string _ResName) {
        string path = "AllSounds/Sounds/Car/EffectBg" + _ResName + "/EffectBg";
        return Resources.Load(path) as AudioClip;
    }

    /// <summary>
    /// For example, "Rifle" loads AllSounds/Sounds/Gun/Rifle/eShooting/Shooting, or gives null if
    /// it is absent. Every call loads again.
    /// </summary>
    public AudioClip GetGunShootingClip(string _ResName) {
        string path = "AllSounds/Sounds/Gun/" + _ResName + "/eShooting/Shooting";
        return Resources.Load(path) as AudioClip;
    }

    /// <summary>
    /// Same pattern as the shooting clip, with eChangeCartridge/ChangeCartridge under the gun's
    /// folder. Returns null when missing.
    /// </summary>
    public AudioClip GetGunChangeCartridgeClip(string _ResName) {
        string path = "AllSounds/Sounds/Gun/" + _ResName + "/eChangeCartridge/ChangeCartridge";
        return Resources.Load(path) as AudioClip;
    }

    /// <summary>
    /// Uses the index's decimal text as the key, so 3 looks up "3". A missing key throws
    /// KeyNotFoundException instead of returning null.
    /// </summary>
    public AudioClip GetTutorialClip(int _Index) {
		return AudioClipDic[_Index.ToString()];
	}

    /// <summary>
    /// Formats with the current culture, as int.ToString() does; for example, 12 gives "12".
    /// </summary>
    public string LetIntToString(int _Index) {
        return _Index.ToString();
    }

}
