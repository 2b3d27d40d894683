/*
 * Drives one NPC in gun mode or car mode, picked by its entity's NPCMode in Init, which Start
 * calls. Gun-mode NPCs get a NavMeshAgent, a level tint and an HP bar. MoveToTarget runs every 0.2
 * s, chasing the player's gun position or, for humans, the camera. When a gun-mode NPC dies, Dead
 * sets IsDead, and Update then sinks the body until it is removed. Car-mode NPCs lose the agent
 * and fall under physics for 2 s, then act as triggers. A car or missile hit hides them and
 * destroys them after 5 s. Pause and Continue stop and restart movement and animation.
 */
using System;
using System.Collections;
using UnityEngine;

public class NPCController : MonoBehaviour {

    /// <summary>
    /// Set only after Init in Start; Continue restarts the chase only once this is true.
    /// </summary>
    public bool awake;
    public NPCEntity MyNPCEntity;
    NavMeshAgent _nAgent;
    NPCAnimController _animtorController;
    NPCAudionCtr _audioCtr;
    NPCParticleCtr _effectCtr;
    NPCTopHpInfo _topHpInfo;
    GameObject _humanHeadIcon;

    /// <summary>
    /// Stays true until Init reads the NPC mode; it decides whether Update runs the dead-body
    /// sinking.
    /// </summary>
    bool _isGunModeNPC = true;

    public int MaxHp;
    public int Level;
    public bool IsDead;
    /// <summary>
    /// Height at the moment of death; DestoryGameobject measures the sink distance from it.
    /// </summary>
    float _deadY;
    Vector3 _targetPos;
    GameObject _myWeapon;
    Transform _followPoint;
    Renderer _mainRender;
    GunController _gunCtr;
    Material _mainMat;

    /// <summary>
    /// Guards the kill score in Dead so that a second Dead call on the same NPC scores nothing.
    /// </summary>
    bool _isNoteDead;

    void Start()
    {
        // Init must come first: it fetches _animtorController, which the next line uses.
        Init();
        _animtorController.AttackSpeed = 2.0f;
        awake = true;
        // MaxHp is copied from RedValue after Init, before any damage lowers RedValue.
        MaxHp = MyNPCEntity.RedValue;
        Level = MyNPCEntity.Level;
    }
    void Update()
    {
        NPCDeadUpdate();
    }
    void OnDestroy()
    {
        // The HP bar, head icon and weapon are destroyed on their own here; the HP bar is parented
        // under the UI root, not under this NPC.
        StopCoroutine(WaitTimerToDestory());

        if (_topHpInfo != null)
        {
            DestroyObject(_topHpInfo.gameObject);
        }
        if (_humanHeadIcon != null)
        {
            DestroyObject(_humanHeadIcon);
        }

        if (_myWeapon != null)
        {
            DestroyObject(_myWeapon.gameObject);
        }
    }

    void NPCDeadUpdate()
    {
        if (_isGunModeNPC && IsDead)
        {
            DestoryGameobject();
        }
    }

    /// <summary>
    /// Delay in seconds before the tutorial step that TutorialHuman starts.
    /// </summary>
    float _timeToCourseHuman = 2;
    void MoveToTarget()
    {
        if (!IsDead)
        {
            _audioCtr.PlayWalkClip();
            //枪的NPC
            if (MyNPCEntity.NPCType != eNPCType.Human)
            {
                // The target is flattened to the NPC's own height, so only horizontal distance
                // counts toward the attack range.
                _targetPos = GameManager.Instance.GunModeCtrl.Pos;
                _targetPos.y = transform.position.y;
                float _currentDis = Vector3.Distance(_targetPos, transform.position);
                // The attack range is HarmDistance plus 0.5. With HarmDistance 2, the NPC stops
                // and attacks once it is under 2.5 units away.
                if (_currentDis < MyNPCEntity.HarmDistance + 0.5f)
                {
                    transform.LookAt(_targetPos);
                    if (_nAgent != null)
                    {
                        _nAgent.Stop();
                    }

                    // Boom NPCs call Attack at once and blow themselves up; other types only start
                    // the attack animation from this branch.
                    if (MyNPCEntity.NPCType == eNPCType.Boom)
                    {
                        Attack();
                    }
                    else
                    {
                        _animtorController.PlayAttack(MyNPCEntity.ResName);
                    }
                    
                }
                else if (_nAgent != null && _nAgent.gameObject.activeSelf)
                {
                    // Runs every 0.2 s, so SetDestination is refreshed each tick to follow the
                    // moving player.
                    transform.LookAt(_nAgent.nextPosition);
                    _nAgent.Resume();
                    _nAgent.SetDestination(new Vector3(_targetPos.x, transform.position.y, _targetPos.z));
                    _animtorController.PlayWalk();
                }
            }
            else//人的NPC
            {
                _targetPos = GameManager.Instance.GameCamera.transform.position;
                _targetPos.y = transform.position.y;
                float _currentDis = Vector3.Distance(_targetPos, transform.position);
                transform.LookAt(_nAgent.nextPosition);
                // A human within 1 unit of the camera counts as reached. It is removed from the
                // gun-mode list and destroyed, and the rescue is recorded.
                if (Mathf.Abs(_currentDis) < 1.0f)
                {
                    _nAgent.Stop();
                    GunModeController _gunModeCtr = GameManager.Instance.GunModeCtrl;
                    if (_gunModeCtr!=null && _gunModeCtr.AllNPCController.Contains(this))
                    {
                        _gunModeCtr.AllNPCController.Remove(this);                        
                        Destroy(gameObject);
                    }
                    GunController.Instance.RescordHelpHumanNumble();
                }
                else
                {
                    _nAgent.Resume();
                    _nAgent.SetDestination(new Vector3(_targetPos.x, transform.position.y, _targetPos.z));
                }
            }
        }        
    }

    void DestoryGameobject()
    {
        // Sinks 0.3 units per second; removal at 2 units below _deadY takes about 6.7 s.
        transform.Translate((Vector3.down) * 0.3f * Time.deltaTime);
        if (_deadY - transform.position.y > 2.0f)
        {
            Destroy(gameObject);
        }
    }

    void Attack()
    {
        _audioCtr.PlayAttackClip();
        switch (MyNPCEntity.NPCType)
        {
            case eNPCType.Normal:
                GunController.Instance.ApplyDamage(MyNPCEntity.Harm);
                GunParticlesCtr.Instance.PlayNPCNormalAttackEffect();
                break;
            case eNPCType.Boom:
                GunController.Instance.ApplyDamage(MyNPCEntity.Harm);
                _effectCtr.PlayBoomEffect();
                // The Boom NPC hides its main renderer as its effect plays, then goes through Dead
                // like a killed NPC.
                _mainRender.enabled = false;
                Dead();
                break;
            case eNPCType.Remote:
                // Remote NPCs attack by spawning their weapon prefab at the WeaponPoint child and
                // registering it in the gun-mode weapon list.
                _myWeapon = Instantiate(MyNPCEntity.GmBoxEntity.GbPrefbsObject) as GameObject;
                Transform _weaponPos = transform.FindChild("WeaponPoint");
                _myWeapon.transform.parent = _weaponPos;
                _myWeapon.transform.localPosition = Vector3.zero;
                _myWeapon.transform.localEulerAngles = Vector3.zero;
                GameBox_RemoteNPCWeapon _NpcRemoteWeapon = _myWeapon.GetComponent<GameBox_RemoteNPCWeapon>();
                GameManager.Instance.GunModeCtrl.AllNPCWeapon.Add(_NpcRemoteWeapon);
                // The weapon gets its own entity: name fields, score and deSpeed come from the
                // NPC's box entity, the third argument is fixed at 1, and the NPC's Harm is passed
                // fourth.
                _NpcRemoteWeapon.MyGameBoxEntity = new GameBoxEntity(MyNPCEntity.GmBoxEntity.ResName,
                                                                     MyNPCEntity.GmBoxEntity.Name,
                                                                     1,
                                                                     MyNPCEntity.Harm,
                                                                     MyNPCEntity.GmBoxEntity.Score,
                                                                     MyNPCEntity.GmBoxEntity.deSpeed);
                _NpcRemoteWeapon.MyGameBoxEntity.GbPrefbsObject = MyNPCEntity.GmBoxEntity.GbPrefbsObject;
                break;
            case eNPCType.Speed:
                GunController.Instance.ApplyDamage(MyNPCEntity.Harm);
                GunParticlesCtr.Instance.PlayNPCNormalAttackEffect();
                break;
            case eNPCType.Tank:
                GunController.Instance.ApplyDamage(MyNPCEntity.Harm);
                GunParticlesCtr.Instance.PlayNPCNormalAttackEffect();
                break;
            default:
                break;
        }
    }

    private void Dead(bool _IsHitHead = false)
    {
        
        // Saves the height the sinking in DestoryGameobject is measured from.
        _deadY = transform.position.y;

        if (rigidbody != null)
        {
            Destroy(rigidbody);
        }

        if (_audioCtr != null)
        {
            _audioCtr.PlayDeadClip(MyNPCEntity.ResName);
        }

        // The NPC leaves the car-mode list when a car controller exists; otherwise it leaves the
        // gun-mode list.
        if (GameManager.Instance.CarModeCtrl != null)
        {
            if (GameManager.Instance.CarModeCtrl.AllGameBoxAndNPC.Contains(gameObject))
            {
                GameManager.Instance.CarModeCtrl.AllGameBoxAndNPC.Remove(gameObject);
            }
        }
        else
        {
            GameManager.Instance.GunModeCtrl.AllNPCController.Remove(this);
        }

        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            if (_animtorController != null)
            {
                _animtorController.PlayDead();
            }
            IsDead = true;
            Destroy(_nAgent);
            // Removing the agent and collider keeps the corpse from moving or taking more hits
            // while it sinks.
            Destroy(collider);
            if (GameManager.Instance.GunModeCtrl != null)
            {
                if (!_isNoteDead)
                {
                    _isNoteDead = true;
                    GunController.Instance.RecordKillNPCNumble(MyNPCEntity.Score);
                    ScoreDynSingleton.Instance.AddScore(MyNPCEntity.Score, transform.position, Color.white);
                    // A head-shot kill, passed in by HitHeadApplyDamage, counts as a different
                    // double-kill type than a normal kill.
                    DoubleKillSingleton.Instance.AddDoubleNum(_IsHitHead ? eDoubleKillType.eKillNPCHitHead : eDoubleKillType.eKillNPCNormal);
                }
                

                
            }
            
        }
        else
        {
            _animtorController.PlayDead();
            IsDead = true;
            Destroy(_nAgent);
            Destroy(collider);
            if (GameManager.Instance.GunModeCtrl != null)
            {
                // Human deaths award no score; they only notify the GunController.
                GunController.Instance.HumanDeadInvokeMethod();
            }
        }
    }

    void GunModelNPCInit()
    {
        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            _mainMat = transform.FindChild(MyNPCEntity.ResName).renderer.material;
            _mainMat.color = Color.white;
            int _level = MyNPCEntity.Level;
            int _startIndex = 0;
            int _endIndex = 0;
            int _colorIndex = 0;

            // Each of the 9 rows holds a level range with a start and an end, where the end is
            // excluded. The first row containing the level picks the tint. If no row matches,
            // _colorIndex ends at 8, the last row.
            for (int i = 0, j = 9; i < j; i++)
            {
                _startIndex = GameConstant.NPCLevelAremDesignColor[i, 0];
                _endIndex = GameConstant.NPCLevelAremDesignColor[i, 1];
                if (_startIndex <= _level && _level < _endIndex)
                {
                    _colorIndex = i;
                    break;
                }

                _colorIndex = i;
            }

            _mainMat.color = GameConstant.NPCColorArray[_colorIndex];
        }   
        transform.rotation = Quaternion.FromToRotation(transform.forward, _targetPos - transform.position);
        collider.isTrigger = false;

        if (MyNPCEntity.NPCType == eNPCType.Human
            && GameManager.Instance.SelectedMatchLevel == 2
            && GameManager.Instance.SelectedMatchLevelType == eMatchLevelType.Normal)
        {
            // Only a human in match level 2 of a Normal match triggers the tutorial, after
            // _timeToCourseHuman seconds.
            Invoke("TutorialHuman", _timeToCourseHuman);
        }

        if (MyNPCEntity.NPCType == eNPCType.Boom)
        {
            // Boom NPCs keep their main renderer so Attack can hide it when they explode.
            _mainRender = transform.FindChild(MyNPCEntity.ResName).GetComponent<Renderer>();
            _mainRender.enabled = true;
        }
        
        _followPoint = transform.FindChild("FollowPoint").GetComponent<Transform>();
        
        UIRoot _uiRoot = FindObjectOfType<UIRoot>();
        // The HP bar gets both the world camera and the UI camera plus the FollowPoint child, so
        // it can track the NPC on screen.
        Camera _npcHpCamer = _uiRoot.transform.GetComponentInChildren<Camera>();
        Camera _mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            GameObject _hpTopGo = NGUITools.AddChild(GameManager.Instance.GameUIController.UIRootGo, Resources.Load<GameObject>("HudText/NpcTopHp"));
            _topHpInfo = _hpTopGo.GetComponent<NPCTopHpInfo>();
            _topHpInfo.SetInfo(_mainCamera, _npcHpCamer, _followPoint, MyNPCEntity.RedValue);
            _topHpInfo.UpdateHPSlider(0);
            // Starts hidden with no damage shown.
            _topHpInfo.gameObject.SetActive(false);
        }
        
        
        // Starts the chase at once and repeats it every 0.2 s; Pause cancels it and Continue
        // restarts it.
        InvokeRepeating("MoveToTarget", 0.0f, 0.2f);
    }

    private void TutorialHuman()
    {
        TutorialSingleton.Instance.StartGameTheCourse(16);
    }
    IEnumerator WaitTimeToDestroyGo()
    {
        yield return new WaitForSeconds(3.0f);
        DestroyObject(gameObject);
    }

    void CarModelNPCInit()
    {
        // Car-mode NPCs do not navigate, so the agent that Init just added is removed.
        Destroy(_nAgent);
        _animtorController.enabled = true;
        GetComponent<Animator>().enabled = true;
        collider.isTrigger = false;
        // The NPC falls under physics for 2 s; WaitTimerToRemoveRigidbody then removes the body
        // and turns the collider into a trigger so OnTriggerEnter detects the car.
        gameObject.AddComponent<Rigidbody>();
        // Replays the idle animation every 2 s for the NPC's lifetime.
        StartCoroutine("WaitTimerToIdle", 2);
        StartCoroutine(WaitTimerToRemoveRigidbody());
        PlayIdle();
    }

    void OnTriggerEnter(Collider other)
    {
        // The car is recognised by the "Player" tag on the collider's parent. An NPC that is
        // already dead ignores it and bullets.
        if (other.transform.parent != null && other.transform.parent.tag == "Player" && !IsDead)
        {
            CarHitNPC();
        }
        else if (other.gameObject.tag == "Bullet" && !IsDead)
        {
            // The bullet's Attack value goes through the normal-damage path, so car-mode NPCs can
            // also die from bullets.
            BulletController _BulletCtr = other.gameObject.GetComponent<BulletController>();
            NormalApplyDamage(_BulletCtr.Attack);
        }
    }

    public void MissileBoom()
    {
        // Both missiles' blasts can reach the same NPC; only the first kills it.
        if (!IsDead)
        {
            BulletHitNpc();
        }
    }

    public void CarHitNPC()
    {
        // Set first so further car contact during the 5 s before removal is ignored.
        IsDead = true;
        // In god mode the car takes no damage, and four ResName values never damage it either, but
        // the score below is awarded in every case.
        CarController _carController = GameManager.Instance.CarModeCtrl.CarCurrentData.CarController;
        bool _isGod = _carController.GetIsGod();
        if (!_isGod)
        {
            if(!(MyNPCEntity.ResName.Equals("JMS_A_01")||
                MyNPCEntity.ResName.Equals("JMS_A_06") ||
                MyNPCEntity.ResName.Equals("JMS_A_09")||
                MyNPCEntity.ResName.Equals("JMS_A_10")))
            {
                _carController.HitNPC(MyNPCEntity.Harm, MyNPCEntity.deSpeed);
            }
        }
        _carController.HitNPCInvokeMethod(MyNPCEntity.Score);

        // Hiding every child renderer makes the NPC vanish at once, while the object stays alive
        // until WaitTimerToDestory removes it 5 s later.
        Renderer[] _renderArray = gameObject.GetComponentsInChildren<Renderer>();
        int _length = _renderArray.Length;
        for (int i = 0; i < _length; i++)
        {
            _renderArray[i].enabled = false;
        }

        _effectCtr.PlayCarHitNPCEffect();
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/HitNPC"]);
        StartCoroutine(WaitTimerToDestory());
    }

    /// <summary>
    /// The same removal as CarHitNPC without damage to the car; car-mode deaths from bullets and
    /// missiles end here.
    /// </summary>
    public void BulletHitNpc()
    {
        IsDead = true;
        CarController _carController = GameManager.Instance.CarModeCtrl.CarCurrentData.CarController;
        _carController.HitNPCInvokeMethod(MyNPCEntity.Score);
        Renderer[] _renderArray = gameObject.GetComponentsInChildren<Renderer>();
        int _length = _renderArray.Length;
        for (int i = 0; i < _length; i++)
        {
            _renderArray[i].enabled = false;
        }

        _effectCtr.PlayCarHitNPCEffect();
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/HitNPC"]);
        StartCoroutine(WaitTimerToDestory());
    }
    void PlayIdle()
    {
        _animtorController.PlayIdle();
    }

    IEnumerator WaitTimerToIdle(float _Timer)
    {
        while (true)
        {
            yield return new WaitForSeconds(_Timer);
            _animtorController.PlayIdle();
        }
    }

    IEnumerator WaitTimerToDestory()
    {
        yield return new WaitForSeconds(5.0f);
        Destroy(gameObject);
        // Destroy only takes effect at the end of the frame, so gameObject can still be found in
        // and removed from the car-mode list here.
        if (GameManager.Instance.CarModeCtrl.AllGameBoxAndNPC.Contains(gameObject))
        {
            GameManager.Instance.CarModeCtrl.AllGameBoxAndNPC.Remove(gameObject);
        }
    }

    IEnumerator WaitTimerToRemoveRigidbody()
    {
         yield return new WaitForSeconds(2f);
         // Runs 2 s after CarModelNPCInit, when the NPC has settled; from then on only trigger
         // contacts reach it.
         if (rigidbody != null)
         {
             Destroy(rigidbody);
         }
         if (collider != null)
         {
             collider.isTrigger = true;
         }
    }
    public void NormalApplyDamage(int damage = 0)
    {
        _audioCtr.PlayNormalApplyDamageClip();
        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            // Health drops by the raw damage. With RedValue 30 and hits of 12, it goes 18, then 6,
            // then -6, and the third hit kills.
            MyNPCEntity.RedValue -= damage;
            if (MyNPCEntity.NPCMode == eNPCMode.GunModeNPC)
            {
                // Only gun-mode NPCs have an HP bar to update.
                _topHpInfo.UpdateHPSlider(damage);
            }
            _animtorController.PlayApplyDamage();
            if (MyNPCEntity.RedValue <= 0)
            {
                // Gun-mode NPCs die and sink through Dead; car-mode NPCs vanish through
                // BulletHitNpc.
                if (MyNPCEntity.NPCMode == eNPCMode.GunModeNPC)
                {
                    Dead();
                }
                else
                {
                    BulletHitNpc();
                }
            }
        }
        else
        {
            // Humans die from any hit, whatever the damage.
            Dead();
        }

    }
    
    public void HitHeadApplyDamage(int damage = 0)
    {
        _audioCtr.PlayHitHeadApplyDamage();
        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            MyNPCEntity.RedValue -= damage;
            _topHpInfo.UpdateHPSlider(damage);
            _animtorController.PlayApplyDamage();
            if (MyNPCEntity.RedValue <= 0)
            {
                // Dead(true) marks the kill as a head shot for the double-kill count.
                Dead(true);
            }
        }
        else
        {
            Dead();
        }

    }

    public void Pause()
    {
        enabled = false;
        // Invokes still run on a disabled behaviour, so the retargeting stops here; Continue
        // restarts it.
        CancelInvoke("MoveToTarget");
        if (_animtorController != null)
        {
            _animtorController.enabled = false;
        }
        if (_nAgent != null)
        {
            _nAgent.Stop();
        }
    }

    public void Continue()
    {
        enabled = true;
        if (_isGunModeNPC && awake)
        {
            // Cancelling first keeps a second repeating schedule from stacking when Continue is
            // called without a Pause before it.
            CancelInvoke("MoveToTarget");
            InvokeRepeating("MoveToTarget", 0.0f, 0.2f);
        }
        if (_animtorController != null)
        {
            _animtorController.enabled = true;
        }
        if (_nAgent != null)
        {
            _nAgent.Resume();
        }
    }

    Renderer[] rendererArray;
    public void ShowOrHideNPC(bool _Value)
    {
        // The renderers are looked up again on each call, so children added later are included.
        rendererArray = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in rendererArray)
        {
            renderer.enabled = _Value;
        }
    }

    public void NPCBoom()
    {
        if (MyNPCEntity.NPCType != eNPCType.Human)
        {
            if(_topHpInfo != null)
            {
                DestroyObject(_topHpInfo.gameObject);
            }
            Dead();
            // Turning the behaviour back on lets Update run the sinking even if the NPC was
            // paused; humans are not affected by this call.
            enabled = true;
        }
    }

    public void DestroyNoReason()
    {
        // Removal from the gun-mode list comes first, so the destroyed NPC is no longer listed.
        if (GameManager.Instance.GunModeCtrl != null && GameManager.Instance.GunModeCtrl.AllNPCController.Contains(this))
        {
            GameManager.Instance.GunModeCtrl.AllNPCController.Remove(this);
        }

        Destroy(gameObject);
        if (_topHpInfo != null)
        {
            DestroyObject(_topHpInfo.gameObject);
        }
    }

    void Init()
    {
        _effectCtr = gameObject.AddComponent<NPCParticleCtr>();
        _animtorController = GetComponent<NPCAnimController>();
        _nAgent = gameObject.AddComponent<NavMeshAgent>();
        _nAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        _nAgent.speed = MyNPCEntity.Speed;
        // The cast needs a CapsuleCollider; the agent copies its height and radius.
        CapsuleCollider _collider = (CapsuleCollider)collider;
        _nAgent.height = _collider.height;
        _nAgent.radius = _collider.radius;

        // Mode setup runs before _audioCtr is fetched below.
        switch (MyNPCEntity.NPCMode)
        {
            case eNPCMode.GunModeNPC:
                GunModelNPCInit();
                _isGunModeNPC = true;
                break;
            case eNPCMode.CarModeNPC:
                CarModelNPCInit();
                _isGunModeNPC = false;
                break;
            default:
                break;
        }
        _audioCtr = GetComponent<NPCAudionCtr>();
    }

    /// <summary>
    /// 因为游戏会切换场景类型输赢，会调用
    /// </summary>
    public void DestroySelfBecauseChangeMode()
    {
        // The HP bar and head icon live outside this NPC's hierarchy, so they are destroyed on
        // their own.
        if (_topHpInfo != null)
        {
            DestroyObject(_topHpInfo.gameObject);
        }

        if (_humanHeadIcon != null)
        {
            DestroyObject(_humanHeadIcon);
        }

        DestroyObject(gameObject);
    }
}
