/*
 * Drives the player's gun in a shooting level. Each frame it reads mouse or touch input, fires
 * while the pointer is off the UI, and moves the gun model to a point supplied by the camera
 * controller. Firing is rate-limited by a cooldown flag that Update counts down. Each shot spends
 * one loaded round and raycasts from the screen point to damage or affect what it hits, chosen by
 * collider tag. Reloads draw first from the gun's reserve and then from the hero's backup rounds,
 * and a one-second coroutine blocks firing meanwhile. Kill and rescue counts feed level
 * completion, score and NPC respawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GunController : MonoBehaviour 
{
	/// <summary>
	/// Set to the last instance that ran Awake; other components reach the gun through it.
	/// </summary>
	public static GunController Instance;

	[HideInInspector]
	public int Attack;

	/// <summary>
	/// Running total of kill scores credited through RecordKillNPCNumble.
	/// </summary>
	public int KillNPCAddScores;
	/// <summary>
	/// Running total of bonus scores from RedOilBoomCallBack and AddScoreGoInvokeMethod.
	/// </summary>
	public int GetedAddScoresGoScores;

	/// <summary>
	/// 统计获得加分的个数
	/// </summary>
	public int GetAddScoresNum;

	/// <summary>
	/// 统计杀死NPC的个数
	/// </summary>
	public int KillNPCNum;

	/// <summary>
	/// 统计救下的人员个数
	/// </summary>
	public int RescueTheNPCNumber;

	/// <summary>
	/// Shots per second from the config; each cooldown lasts 1/AttackSpeed seconds, so 4 gives 0.25
	/// s.
	/// </summary>
	public int AttackSpeed;
	/// <summary>
	/// True from a shot until the cooldown runs out; while it is set, ShootByMouseButtonDown
	/// ignores every call.
	/// </summary>
	private bool _isStartSetCool;
	private float _timer;

	private float _pressTime = 0.5f;

	public GunEntity CurrentGunEntity;
	public GunConfig CurrentGunConfig;

	//GunAudioCtr
	private GunAudioCtr _audioCtr;

	private int _gunCartridge;
	/// <summary>
	/// Reserve rounds held outside the loaded clip; the setter clamps negatives to zero.
	/// </summary>
	public int GunCartridge
	{
		get
		{
			return _gunCartridge;
		}
		set
		{
			_gunCartridge = value;
			if (_gunCartridge < 0) {
				_gunCartridge = 0;
			}
		}
	}

	private int _gunChangeCartridge;
	/// <summary>
	/// Capacity of one clip, the level a reload fills up to; clamped at zero.
	/// </summary>
	public int GunChangeCartridge
	{
		get
		{
			return _gunChangeCartridge;
		}
		set
		{
			_gunChangeCartridge = value;
			if (_gunChangeCartridge < 0) {
				_gunChangeCartridge = 0;
			}
		}
	}

	private int _gunCurrentBulletNum;
	/// <summary>
	/// Rounds loaded and ready to fire; clamped at zero.
	/// </summary>
	public int GunCurrentBulletNum
	{
		get
		{
			return _gunCurrentBulletNum;
		}
		set
		{
			_gunCurrentBulletNum = value;
			if (_gunCurrentBulletNum < 0) {
				_gunCurrentBulletNum = 0;
			}
		}
	}

	//武器更新
	private eGunType _preGunType;

	public GunAudioCtr AudioCtr
	{
		get
		{
			return _audioCtr;
		}
	}

	/// <summary>
	/// Set while a reload is under way; both input handlers release the aim and skip firing until
	/// the reload coroutine clears it.
	/// </summary>
	public bool ChangeCartridgeBoolen;
	public bool IsShowShootingEffect;

	//当点击的时候，被压下去的时长
	private float _pressTimer;

	private void Awake()
	{
		Instance = this;
	}

	//Camera
	private float normalView;
	private float autoNeedView;
	private float arrowNeedView;
	/// <summary>
	/// Duration in seconds of the zoom-in tween; zooming back out uses a fixed 0.2 s.
	/// </summary>
	private float _zoomTime = 0.6f;
	private Camera _maincamera;
	private float _width;
	private float _height;
	/// <summary>
	/// Selects the mouse handling in WindowOp over the touch handling in AndroidOp.
	/// </summary>
	private bool _isWin = true;
	/// <summary>
	/// True from the start of a zoom-in until the zoom-out tween completes, so holding the button
	/// does not restart the zoom each frame.
	/// </summary>
	private bool _isLetFar;

	private void Start()
	{
		Init();
	}

	/// <summary>
	/// Time scale for the brief slow motion before passing the level or dying.
	/// </summary>
	private float _timeScale = 0.3f;

	private void Update()
	{
        if(_isWin)
		    WindowOp();
        else
            AndroidOp();
		// Once the timer drops below zero the flag clears, letting the next shot through, and the
		// timer is reset to 1/AttackSpeed so each cooldown starts full.
		if(_isStartSetCool)
		{
			_timer -= RealTime.deltaTime;
			if(_timer < 0)
			{
				_isStartSetCool = false;
				_timer = 1/(float)AttackSpeed;
			}
		}

		// Runs every frame, not only when firing, so the gun keeps following its camera point.
		UpdateGunParentPos();
	}

	public bool IsArrow = false;
	private int i = 0;

	/// <summary>
	/// 销毁时FoV恢复正常视野
	/// </summary>
	private void OnDestroy()
	{
		iTween _tween = gameObject.GetComponent<iTween>();
		if(_tween != null)
			Object.Destroy(_tween);
		if(_maincamera != null)
			_maincamera.fieldOfView = normalView;
	}

	/// <summary>
	/// Registers the model that UpdateGunParentPos moves each frame; until this is called that
	/// placement fails and is only logged.
	/// </summary>
	public void UpdateModel(Transform _Tra)
	{
		_gmObject = _Tra;
		_gmObject.transform.parent = this.transform;
	}

	/// <summary>
	/// Mouse input. A hit on an NGUI UI collider, or a reload in progress, releases the aim and
	/// zooms out instead of firing. Automatic guns try to fire every frame the left button is held,
	/// and the cooldown thins this to AttackSpeed shots per second. The bow zooms in on press and
	/// fires once on release.
	/// </summary>
	private void WindowOp()
	{
		GameObject _uiHit = UICamera.Raycast(Input.mousePosition) ? UICamera.lastHit.collider.gameObject : null;

		if(_uiHit == null)
		{
			if(!ChangeCartridgeBoolen)
			{
				if(!IsArrow)
				{
					if(Input.GetMouseButton(0))
					{
						ShootByMouseButtonDown(Input.mousePosition);
					}
				}
				
				if(Input.GetMouseButtonDown(0))
				{
					GunShootIconCtr.Instance.Press(IsArrow);
					// The zoom target differs for the bow and for other guns.
					LetCameraLookFar(IsArrow ? arrowNeedView : autoNeedView);
				}
				
				if(Input.GetMouseButtonUp(0))
				{
					if(IsArrow)
					{
						ShootByMouseButtonDown(Input.mousePosition);
					}
					
					GunShootIconCtr.Instance.Release(false);
					LetCameraLookNormal();
				}
			}
			else
			{
				GunShootIconCtr.Instance.Release(true);
				LetCameraLookNormal();
			}
		}
		else
		{
			GunShootIconCtr.Instance.Release(true);
			LetCameraLookNormal();
		}
	}

	/// <summary>
	/// Touch counterpart of WindowOp. With no touches the aim is released. Otherwise each touch is
	/// scanned: a moving touch fires automatic guns, a beginning touch zooms in, and an ending or
	/// cancelled touch fires the bow and releases the aim.
	/// </summary>
	private void AndroidOp()
	{
		if(Input.touchCount < 1)
		{
			GunShootIconCtr.Instance.Release(false);
			LetCameraLookNormal();
		}
		else
		{
			GameObject _uiHit = UICamera.Raycast(Input.mousePosition) ? UICamera.lastHit.collider.gameObject : null;
			
			if(_uiHit == null)
			{
				if(!ChangeCartridgeBoolen)
				{
					for(i = 0 ; i < Input.touchCount ; i++)
					{
						if(!IsArrow)
						{
							if(Input.GetTouch(i).phase == TouchPhase.Moved)
							{
								ShootByMouseButtonDown(Input.GetTouch(i).position);
							}
						}
						
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							GunShootIconCtr.Instance.Press(IsArrow);
							LetCameraLookFar(IsArrow ? arrowNeedView : autoNeedView);
						}
						
						if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
						{
							if(IsArrow)
							{
								ShootByMouseButtonDown(Input.GetTouch(i).position);
							}
							
							GunShootIconCtr.Instance.Release(false);
							LetCameraLookNormal();
							
							// Stops at the first finished touch, so one frame yields at most one
							// bow shot and one release.
							break;
						}
					}
				}
				else
				{
					GunShootIconCtr.Instance.Release(true);
					LetCameraLookNormal();
				}
			}
			else
			{
				GunShootIconCtr.Instance.Release(true);
				LetCameraLookNormal();
			}
		}
	}

	/// <summary>
	/// Called through Invoke from Init 0.1 s after setup.
	/// </summary>
	private void TutortAbout()
	{
		TutorialSingleton.Instance.StartGameTheCourse(12);
		TutorialSingleton.Instance.StartGameTheCourse(18);
	}

	public void UseAbilityIntensivePropMethod()
	{
		_audioCtr.PlayUseAbilityClip();
		GunParticlesCtr.Instance.PlayAbiilityIntEffect();
	}

	#region Camera

	/// <summary>
	/// 改变摄像机距离
	/// </summary>
	/// <param name="_Near">目标视野.</param>
	public void LetCameraLookFar(float _Near)
	{
		// Only the first call starts a tween; later calls do nothing until ToNormalEnd clears the
		// flag.
		if(!_isLetFar)
		{
			_isLetFar = true;
			// iTween hands each interpolated value to CameraFieldOfViewChange by name, so that
			// method name must stay in step with this string.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from",normalView,
			    "to", _Near,       //远景类型
				"time", _zoomTime,    //时间，指定了动画执行的时间
				"easetype", iTween.EaseType.linear,
				"onupdate", "CameraFieldOfViewChange"));
		}
	}
	
	/// <summary>
	/// 改变摄像机距离，回到正常视野
	/// </summary>
	public void LetCameraLookNormal()
	{
		// Any running zoom-in tween is destroyed before the zoom-out starts. If the camera was
		// never zoomed, nothing else happens.
		iTween _tween = GetComponent<iTween>();
		if(_tween != null)
			Object.Destroy(_tween);
		if(_isLetFar)
		{
			// Zooms back from the current field of view rather than from the zoom target, so a
			// release mid-zoom returns smoothly. ToNormalEnd then lets LetCameraLookFar zoom
			// again.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from",_maincamera.fieldOfView,
				"to", normalView,       //远景类型
				"time", 0.2f,    //时间，指定了动画执行的时间
				"easetype", iTween.EaseType.linear,
				"onupdate", "CameraFieldOfViewChange",
				"oncomplete","ToNormalEnd",
				"oncompletetarget",gameObject));
		}
	}
	
	public void CameraFieldOfViewChange(float _Value)
	{
		_maincamera.fieldOfView = _Value;
	}

	public void ToNormalEnd()
	{
		_isLetFar = false;
	}

	#endregion

	/// <summary>
	/// The audio controller must be fetched before UpdateCurrentGun, which swaps its clips. The
	/// camera is still null at that point, so the field-of-view reset inside UpdateCurrentGun is
	/// skipped on this first call.
	/// </summary>
	public void Init()
	{
		_audioCtr = GetComponent<GunAudioCtr>();

		this.UpdateCurrentGun(HeroEntity.Instance.CurrentGun);

		_preGunType = HeroEntity.Instance.CurrentGun.TheType;

		_audioCtr.GunResName = CurrentGunEntity.ResName;

		normalView = GameManager.Instance.GameCameraNormalFieldofView;
		arrowNeedView = GameManager.Instance.GameCameraNeedFieldofView;
		autoNeedView = GameManager.Instance.GameCameraAutoNeedFieldofView;
		_maincamera = GameManager.Instance.GameCamera.GetComponent<Camera>();
		_width = UIAdaptiveCtr.Instance.Width;
		_height = UIAdaptiveCtr.Instance.Height;

		CameraController.Instance.GunInit();

		Invoke("TutortAbout",0.1f);

        if (PlatfromCtr.Instance.PlatfromType == ePlatfromType.eWin)
        {
            _isWin = true;
        }
        else
        {
            _isWin = false;
        }
        _isWin = true;
	}

	/// <summary>
	/// Copies position and rotation from the camera controller's mount point for the current gun's
	/// resource name onto the gun model. If the model or point is missing, the exception is caught
	/// and logged and the frame goes on.
	/// </summary>
	private void UpdateGunParentPos()
	{
        try
        {
            Transform _PointTra = CameraController.Instance.GetPointByGunResName(CurrentGunEntity.ResName);

            _gmObject.transform.position = _PointTra.position;
            _gmObject.transform.rotation = _PointTra.rotation;
        }
        catch {
            Debug.Log("--<->--");
        }
	}

	private Transform _traPoint;
	private Transform _gmObject;

	/// <summary>
	/// 更新当前武器
	/// </summary>
	/// <param name="_GunEntity">gun entity.</param>
	public void UpdateCurrentGun(GunEntity _GunEntity)
	{
		// Only the bow type switches to press-and-release firing; every other type fires while
		// held.
		if(_GunEntity.TheType == eGunType.eArrow)
		{
			IsArrow = true;
		}
		else
		{
			IsArrow = false;
		}

		if(_maincamera != null )
			_maincamera.fieldOfView = normalView;   
		//重置一下从其他武器变成箭矢武器，摄像机视野变小

		CurrentGunEntity = _GunEntity;

		// Stats are looked up by the gun's current level.
		CurrentGunConfig = _GunEntity.dicGunConfig[_GunEntity.Level];

		//更换武器音效
		_audioCtr.UpdateGunModeClip(_GunEntity);

		//Reset Parameter
		Attack = CurrentGunConfig.Harm;
		AttackSpeed = CurrentGunConfig.Speed;
		// Only the cooldown length is reset here; firing itself is gated by _isStartSetCool.
		_timer = 1/(float)AttackSpeed;

		//这里做一下容错处理，设置CardridgeNum表示弹夹的子弹数量，设置Changecardidge，表示当前这一夹的子弹数量
		if(CurrentGunConfig.Cartridge > CurrentGunConfig.ChangeCartridge)
		{
			// When the total supply exceeds one clip, one clip is loaded and the rest stays in
			// reserve: Cartridge 90 and ChangeCartridge 30 give 30 loaded and 60 in reserve.
			GunCartridge = CurrentGunConfig.Cartridge;
			GunChangeCartridge = CurrentGunConfig.ChangeCartridge;
			GunCurrentBulletNum = GunChangeCartridge;
			GunCartridge -= GunChangeCartridge;
		}
		else
		{
			// Otherwise the whole supply is loaded and none is kept in reserve: Cartridge 20 and
			// ChangeCartridge 30 give 20 loaded. Equal values, 30 and 30, also land here and give
			// 30 loaded.
			GunCartridge = CurrentGunConfig.Cartridge;
			GunChangeCartridge = CurrentGunConfig.ChangeCartridge;
			GunCurrentBulletNum = GunCartridge;
			GunCartridge = 0;
		}

		// A gun switch also runs the reload coroutine, so it plays the reload or no-bullet cue and
		// blocks firing for one second.
		StartCoroutine(WaitTimeForChangeCartridge());
	}
	
	/// <summary>
	/// Shoot
	/// </summary>
	/// <param name="mousePosition">Mouse position.</param>
	public void ShootByMouseButtonDown(Vector3 mousePosition)
	{
		// The flag is set even when the clip is empty, so an empty trigger pull also waits out a
		// cooldown.
		if(!_isStartSetCool)
		{
			_isStartSetCool = true;

			// Spread is half the config's Accuracy, in screen pixels on each axis. Accuracy 20
			// gives offsets from -10 to 9, because the integer Random.Range excludes its upper
			// bound; Accuracy 0 or 1 gives no spread.
			int _gunAccuracy = CurrentGunConfig.Accuracy / 2;
			int _randomX = Random.Range(-_gunAccuracy, _gunAccuracy);
			int _randomY = Random.Range(-_gunAccuracy, _gunAccuracy);

			// Adds the aim icon's upward offset to Y, so the shot follows the raised icon.
			Vector3 _position = mousePosition + new Vector3(_randomX,_randomY + GunShootIconCtr.Instance.GetUpMoveDistance(),0);

			if(GunCurrentBulletNum > 0)
			{
				//子弹数量减一
				GunCurrentBulletNum -= 1;
				//播放动画
				GunAnimController _gunAnimCtr = GameManager.Instance.GunModeCtrl.GunGMObjet.GetComponent<GunAnimController>();
				_gunAnimCtr.PlayAttackAnim();

				//统计射出子弹的个数，统计准确率
				HeroEntity.Instance.GunModeUseBulletNum += 1;

				GunShootIconCtr.Instance.ShowRealShootPos(_position);

				ShootingEffectCtr.Instance.SharkingOneEffect();

				_audioCtr.PlayShoottingClip();

				//Update UI
				GameManager.Instance.GameUIController.GunUI.UpdateGunBulletNumUI();

				Camera _mainCamera = GameManager.Instance.GameCamera.GetComponent<Camera>();
				
				Vector3 _pointIn3d = _mainCamera.ScreenToWorldPoint(_position + Vector3.forward * _mainCamera.nearClipPlane);

				Ray ray = _mainCamera.ScreenPointToRay(_position);

				RaycastHit hit;
				
				Vector3 _hitPoint = Vector3.zero;
				// A miss spends the round with no hit effect. On a hit, the tag picks the outcome.
				// A body takes Attack. A head takes the config's HitHarm on the NPCController
				// found from the collider upward. A weapon projectile is destroyed. An obstacle is
				// either a score box that takes a hit or an obstacle told about the hit. Anything
				// else gets a plain impact effect.
				if(Physics.Raycast(ray,out hit))
				{
					_hitPoint = hit.point;

					//Update Attack Action.
					if(hit.collider.tag == "NPCBody")
					{
						if(hit.collider != null)
						{
							hit.collider.gameObject.GetComponent<NPCController>().NormalApplyDamage(Attack);
							GunParticlesCtr.Instance.PlayNPCNormalDamage(_hitPoint);
							ShootingEffectCtr.Instance.FromAPointToBPointDrawLine(_hitPoint);
						}
					}					
					else if(hit.collider.tag == "NPCHead")
					{
						if(hit.collider != null)
						{
							hit.collider.transform.GetComponentInParent<NPCController>().HitHeadApplyDamage(CurrentGunConfig.HitHarm);
							GunParticlesCtr.Instance.PlayNPCHitHeadDamage(_hitPoint);
							ShootingEffectCtr.Instance.FromAPointToBPointDrawLine(_hitPoint);
						}
					}
					else if(hit.collider.tag == "NPCWeapon")
					{
						if(hit.collider != null)
						{
							hit.collider.GetComponent<GameBox_RemoteNPCWeapon>().DestoryGo();
							GunParticlesCtr.Instance.PlayShootFire(_hitPoint);
							_audioCtr.PlayShootPlane();
							ShootingEffectCtr.Instance.FromAPointToBPointDrawLine(_hitPoint);
						}
					}
					else if (hit.collider.tag == "Obstacle")
					{	
						GameBox_AddScore _addScoreBox = hit.collider.gameObject.GetComponent<GameBox_AddScore>();
						if(_addScoreBox != null)
						{
							_addScoreBox.ApplyDamage();
						}
						else
						{
							GunParticlesCtr.Instance.PlayShootFire(_hitPoint);
							_audioCtr.PlayShootPlane();
							
							GameBox_Obstacle _obstacle = hit.transform.gameObject.GetComponent<GameBox_Obstacle>();
							if(_obstacle != null)
							{
								// RedOilBoomCallBack credits whatever score the obstacle reports
								// back.
								_obstacle.GunHitMe(RedOilBoomCallBack);
							}

						}
						ShootingEffectCtr.Instance.FromAPointToBPointDrawLine(_hitPoint);
					}
					else
					{
						GunParticlesCtr.Instance.PlayShootPlane(_hitPoint);
						ShootingEffectCtr.Instance.FromAPointToBPointDrawLine(_hitPoint);
						_audioCtr.PlayShootPlane();
					}
				}

				// Emptying the clip with this shot starts a reload at once, without waiting for
				// the next trigger pull.
				if(GunCurrentBulletNum == 0)
				{
					//auto change bullet
					ChangeCartridge();
				}
			}
			else
			{
				// Pulling the trigger on an empty clip also reloads; with no rounds left anywhere,
				// the coroutine plays the no-bullet cue.
				ChangeCartridge();
			}
		}
	}

	public void ApplyDamage(int attack)
	{
		// While the position-change prop is active, incoming damage is ignored.
		if(!GameManager.Instance.GunModeCtrl.IsUseChangePosProp)
		{
			GameManager.Instance.MinusHp(attack);
		}
		else
		{
			//no hurt
		}
	}

	/// <summary>
	/// 统计获得加分的个数
	/// </summary>
	public void RedOilBoomCallBack(int _Score)
	{
		// Unlike AddScoreGoInvokeMethod, this path also counts a level obstacle hit.
		GetedAddScoresGoScores += _Score;
		GetAddScoresNum += 1;
		
		GameManager.Instance.TheLevelHitObstacleNum += 1;
		
		GameManager.Instance.PlayerScore += _Score;
	}

	/// <summary>
	/// 换弹夹
	/// </summary>
	public void ChangeCartridge()
	{
		// Only the gap up to a full clip is moved. Rounds come from the gun's reserve when it has
		// any; otherwise from the hero's backup rounds, which limitless guns never use. One call
		// never draws from both sources.
		ChangeCartridgeBoolen = true;
		//换弹匣
		if(GunCartridge > 0)
		{
			// With a clip of 30, 5 loaded and 12 in reserve, the need is 25 but the reserve is
			// short, so 17 end up loaded and the reserve is 0. With 40 in reserve instead, 30 are
			// loaded and 15 remain.
			int _needBulletNum = GunChangeCartridge - GunCurrentBulletNum;
			if(_needBulletNum > 0)
			{
				//Normal
				if(GunCartridge >= _needBulletNum)
				{
					GunCurrentBulletNum += _needBulletNum;
					GunCartridge -= _needBulletNum;
				}
				else
				{
					GunCurrentBulletNum += GunCartridge;
					GunCartridge = 0;
				}
			}
		}
		else
		{
			//使用备用子弹，无限子弹的武器不需要
			eGunType _GunType = HeroEntity.Instance.CurrentGun.TheType;
			int _backShotCount = 0;
			if(_GunType != eGunType.eLimitless)
			{
				_backShotCount = HeroEntity.Instance.BackShotCount;
				if(_backShotCount > 0)
				{
					int _needBulletNum = GunChangeCartridge - GunCurrentBulletNum;
					if(_needBulletNum > 0)
					{
						//Normal
						if(HeroEntity.Instance.BackShotCount >= _needBulletNum)
						{
							GunCurrentBulletNum += _needBulletNum;
							HeroEntity.Instance.BackShotCount -= _needBulletNum;
						}
						else
						{
							GunCurrentBulletNum += HeroEntity.Instance.BackShotCount;
							HeroEntity.Instance.BackShotCount = 0;
						}
					}
				}
			}
		}
		// The coroutine starts even when nothing moved, so a dry reload still shows the no-bullet
		// state and blocks firing for a second.
		StartCoroutine(WaitTimeForChangeCartridge());
	}

	public void PlayGunChangeBulletAnimation()
	{
		//Play Animation
		GunAnimController _gunAnimCtr = GameManager.Instance.GunModeCtrl.GunGMObjet.GetComponent<GunAnimController>();
		_gunAnimCtr.PlayChangeBulletAnim();
		// A failure in the reload sound is logged and swallowed, so the caller carries on.
		try
		{
			_audioCtr.PlayChangeCartridgeClip();
		}
		catch {
			Debug.Log("-<->-");
		}
	}

	/// <summary>
	/// Shoot the specified ShootingPosition.
	/// </summary>
	/// <param name="ShootPosition">Shooting position.</param>
	public void Shoot(Vector3 ShootPosition)
	{
		//Shoot
		Camera _mainCamera = GameManager.Instance.GameCamera.GetComponent<Camera>();
		// Fires a pooled bullet from the gun's ShootPoint child toward whatever the screen ray
		// hits; if the ray hits nothing, no bullet spawns. This method only sets the bullet's
		// direction.
		Vector3 _pointWorld = _mainCamera.ScreenToWorldPoint(ShootPosition);
		
		Ray ray = _mainCamera.ScreenPointToRay(ShootPosition);
		
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit))
		{
			Vector3 _hitPoint = hit.point;
			
			BulletPoolMng _bulletPool= BulletPoolMng.Instance;
			Transform _traBullet = _bulletPool.pool.Spawn(_bulletPool.BulletPrefab);
			
			_traBullet.transform.position = GameManager.Instance.GunModeCtrl.GunGMObjet.transform.FindChild("ShootPoint").position;
			BulletController _bulletCtr = _traBullet.GetComponent<BulletController>();
			
			// The direction is not normalized; its length is the distance to the hit.
			_bulletCtr.Dir = _hitPoint - _traBullet.position;
		}
	}

	/// <summary>
	/// 统计杀死NPC的个数
	/// </summary>
	public void RecordKillNPCNumble(int _Score)
	{
		TutorialSingleton.Instance.StartGameTheCourse(13);

		// A kill is counted in the hero's total, the level total and this controller's totals.
		HeroEntity.Instance.KillNPCCount+=1;
		GameManager.Instance.TheLevelAllKillNPCCount += 1;

		KillNPCAddScores += _Score;
		KillNPCNum += 1;

		// Clears the level when the kill target is reached in Kill mode, except for OnlyGun
		// levels; later kills do not start the pass again.
		if(GameManager.Instance.SelectedMatch.KillNPCCount == KillNPCNum
		   && GameManager.Instance.GunModeCtrl.GunCurrentData.PlayMode == eMatchPlayMode.Kill
		   && GameManager.Instance.SelectedMatch.PlayType != eMatchLevelPlayType.OnlyGun)
		{
			StartCoroutine(WaitTimeToPassGame());
		}

		// When no NPCs remain and the spawner reports that its whole group has appeared, the next
		// group is spawned.
		int _currentNPCNum = GameManager.Instance.GunModeCtrl.AllNPCController.Count;
		bool _theGroupNPCAllIsShow = NPCSpawnCtr.Instance.GetIsTheGroupAllNPCIsShow();

		if(_currentNPCNum < 1 && _theGroupNPCAllIsShow)
		{
			NPCSpawnCtr.Instance.StartInstantiateMonster(true);
		}
		// Each kill's score waits in turn; the invokes run in the order the kills came.
		_killNPCAddScoreOne.Enqueue(_Score);
		Invoke("WaitTimeToNoteScore",0.5f);
	}

	/// <summary>
	/// Pending kill scores. Each scheduled WaitTimeToNoteScore removes exactly one, so the queue
	/// drains as the invokes fire.
	/// </summary>
	private Queue<int> _killNPCAddScoreOne = new Queue<int>();
	
	private void WaitTimeToNoteScore()
	{
		GameManager.Instance.PlayerScore += _killNPCAddScoreOne.Dequeue();
	}

	IEnumerator WaitTimeToPassGame()
	{
		// 0.6 s of scaled time at a scale of 0.3 lasts about 2 s of real time. Normal speed then
		// returns, the reload animation plays, and after 0.3 s the level is passed. An exception
		// from PassGame is logged and not rethrown.
		Time.timeScale = _timeScale;

		yield return new WaitForSeconds(0.6f);

		Time.timeScale = 1;

		PlayGunChangeBulletAnimation();

		yield return new WaitForSeconds(0.3f);

		try
		{
			GameManager.Instance.GunModeCtrl.PassGame();
		}
		catch
		{
			Debug.LogError("不知道是什么问题，但是对游戏没有影响");
		}
	}

	/// <summary>
	/// 统计救下的人员个数
	/// </summary>
	public void RescordHelpHumanNumble()
	{
		// In Rescue mode the level passes the moment the rescue count equals the target; because
		// this is an equality test, later rescues do not pass it again. The next NPC group then
		// spawns under the same rule as for kills.
		RescueTheNPCNumber += 1;

		if(GameManager.Instance.GunModeCtrl.GunCurrentData.PlayMode == eMatchPlayMode.Rescue
		   && RescueTheNPCNumber == GameManager.Instance.SelectedMatch.RescueNPCCount)
		{
			GameManager.Instance.GunModeCtrl.PassGame();
		}

		if(GameManager.Instance.GunModeCtrl != null)
		{
			int _currentNPCNum = GameManager.Instance.GunModeCtrl.AllNPCController.Count;
			bool _theGroupNPCAllIsShow = NPCSpawnCtr.Instance.GetIsTheGroupAllNPCIsShow();

			if(_currentNPCNum < 1 && _theGroupNPCAllIsShow)
			{
				NPCSpawnCtr.Instance.StartInstantiateMonster(true);
			}
		}
	}

	/// <summary>
	/// 误杀了要救的人，主角死亡
	/// </summary>
	public void HumanDeadInvokeMethod()
	{
        StartCoroutine(WaitTimeToHeadDie());
	}

	IEnumerator WaitTimeToHeadDie()
	{
		// 0.5 s of scaled time at 0.3 lasts about 1.7 s of real time before the hero dies with the
		// rescue-kill reason.
		Time.timeScale = _timeScale;

		yield return new WaitForSeconds(0.5f);

		Time.timeScale = 1;

		GameManager.Instance.GunModeCtrl.HeroDie(ePlayerDeadReasonType.eRescueKillNPC);
	}

	/// <summary>
	/// 增加得分
	/// </summary>
	/// <param name="_Score">_ score.</param>
	public void AddScoreGoInvokeMethod(int _Score)
	{
		GetedAddScoresGoScores += _Score;
		GetAddScoresNum += 1;
		
		GameManager.Instance.PlayerScore += _Score;
	}

	IEnumerator WaitTimeForChangeCartridge()
	{
		int _backShotCount = 0;
		// Limitless guns count as having no backup, so their cue depends only on the gun's
		// reserve.
		if(HeroEntity.Instance.CurrentGun.TheType != eGunType.eLimitless)
		{
			_backShotCount = HeroEntity.Instance.BackShotCount;
		}

		// The check runs after the rounds have moved. A reload that used up the last reserve and
		// backup therefore shows the no-bullet state even though the clip is now loaded.
		if(GunCartridge != 0 || _backShotCount != 0)
		{
			PlayGunChangeBulletAnimation();

			GameManager.Instance.GameUIController.GunUI.HaveBullet();
		}
		else
		{
			_audioCtr.PlayNoBullet();

			GameManager.Instance.GameUIController.GunUI.NoBullet();
		}
		
		//Wait TIME That Change The Cartidge
		
		yield return new WaitForSeconds(1);
		
		// Firing unlocks one second of scaled time after the reload starts.
		ChangeCartridgeBoolen = false;
		
		GameManager.Instance.GameUIController.GunUI.UpdateUI();
	}

	/// <summary>
	/// 主角死亡
	/// </summary>
	public void PlayerDead()
	{
		// On the player's death this only plays a screen shake.
		ShootingEffectCtr.Instance.SharkingOneEffect();
	}

	public void BackToLife()
	{
	}
}
