/*
 * Plays NPC sounds: attack and head-hit one-shots, a throttled normal-damage sound, and a death
 * cry picked at random from man or woman clip folders that are loaded in Start.
 */
using UnityEngine;

public class NPCAudionCtr : MonoBehaviour {

    private AudioClip[] _npcManDeadClip;
    private AudioClip[] _npcWoManDeadClip;
    private bool _isPlayWalk;
    private bool _isPlayApply;
    private float _walkTimer = 1f;
    /// <summary>
    /// Seconds during which PlayNormalApplyDamageClip ignores repeat calls.
    /// </summary>
    private float _applyTime = 0.5f;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// 具有随机性 ：倒地物体
    /// </summary>
    public void Init()
    {
        _npcManDeadClip = Resources.LoadAll<AudioClip>("AllSounds/Sounds/NPC/NPCDead/Man");
        _npcWoManDeadClip = Resources.LoadAll<AudioClip>("AllSounds/Sounds/NPC/NPCDead/Woman");
    }

    /// <summary>
    /// 播放攻击的声音，好像是敲打的
    /// </summary>
    public void PlayAttackClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/NPC/NPC_Attack"]);
    }

    void CanPlayWalk()
    {
        _isPlayWalk = false;
    }

    /// <summary>
    /// 行走的声音～
    /// </summary>
    public void PlayWalkClip()
    {
    }

    public void PlayDeadClip(string _ResName)
    {
        AudioClip _clip = null;
        // Only the resource name JMS_A_09 selects the woman clips, and every other name selects
        // the man clips. An empty folder gives a random index of 0 on an empty array, and the
        // lookup throws.
        if (_ResName.Equals("JMS_A_09"))
        {
            int _index = Random.Range(0, _npcWoManDeadClip.Length);
            _clip = _npcWoManDeadClip[_index];
        }
        else
        {
            int _index = Random.Range(0, _npcManDeadClip.Length);
            _clip = _npcManDeadClip[_index];
        }
        NGUITools.PlaySound(_clip);
    }

    void CanNormalApplyDamage()
    {
        _isPlayApply = false;
    }
    /// <summary>
    /// 挂身上的！直接动态播放
    /// </summary>
    public void PlayNormalApplyDamageClip()
    {
        if (!_isPlayApply)
        {
            // Calls within 0.5 s of a play are dropped; for example, hits at 0, 0.3 and 0.6 s play
            // only at 0 and 0.6 s.
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/NPC_NormalApplyDamage"]);
            _isPlayApply = true;
            Invoke("CanNormalApplyDamage", _applyTime);
        }
    }

    public void PlayHitHeadApplyDamage()
    {
       NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/NPC/NPC_HitHeadApplyDamage"]);
    }
}
