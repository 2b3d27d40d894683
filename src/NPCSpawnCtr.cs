/*
 * Spawns NPCs in timed groups for gun-mode matches and moves the camera between map views with
 * fade transitions. Init loads the level's group style data, picks a map (the first whose play
 * mode matches for normal levels, a random one for endless), and fills PointDic from one view's
 * way points. StartInstantiateMonster starts a coroutine chain: WaitTimeToStart picks a group,
 * StartTheGroup sets its view and starts StartTheNpc, which spawns one NPC, reschedules itself
 * until the group is full, and then hands over to StartInstantiateMonsterNoChangeView. Camera
 * moves are iTween fades chained through oncomplete method names. While a move runs,
 * _isPauseInstatiateNPC holds every spawn coroutine in a one-second polling loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NPCSpawnCtr : MonoBehaviour {

	#region 获取需求field

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance awoke last.
	/// </summary>
	public static NPCSpawnCtr Instance;

	/// <summary>
	/// 当前关卡的NPC样式
	/// </summary>
	public AllGroupNPCStyleData CurrentLevelStyle;

	/// <summary>
	/// 当前关卡模式(打僵尸/枪战)
	/// </summary>
	public eMatchPlayMode PlayMode;

	/// <summary>
	/// 当前关卡地图
	/// </summary>
	AremCtr _currentArem;

	/// <summary>
	/// Rebuilt by UpdatePointDic for each view. RandomSpawnPoint adds or overwrites the
	/// eCurrentSpawnPoint entry before each spawn.
	/// </summary>
	public Dictionary<ePointType,Transform> PointDic = new Dictionary<ePointType,Transform>();

	private WayPointManager _currentView;

	/// <summary>
	/// Set to the camera point in PlayGunChangeBulletAnim, which is the last step of a normal
	/// camera move.
	/// </summary>
	public Transform CurrentCameraTra;

	/// <summary>
	/// 判断是否停止实例化NPC
	/// </summary>
	bool _isPauseInstatiateNPC;

	/// <summary>
	/// 判断是否自动实例化NPC
	/// </summary>
	bool _isNeedAutoInstatiateNPC;

	/// <summary>
	/// 当前摄像机所处的Index
	/// </summary>
	int _currentViewIndex;

	/// <summary>
	/// 目标视角的Index
	/// </summary>
	int _targetViewIndex;

	/// <summary>
	/// 摄像机路线动画集合
	/// </summary>
	PathAremCtr _ctr;

	#endregion

	/// <summary>
	/// Index of the next group to start. The change-view and first-group paths clamp it to the last
	/// list index (Count 3 and index 3 becomes 2). The -1 path clamps it before use.
	/// </summary>
	[SerializeField]
	/// <summary>
	/// 当前组NPC下标
	/// </summary>
	int _currentGroupIndex;

	/// <summary>
	/// 当前NPC下标
	/// </summary>
	int _currentTheNpcIndex;

	/// <summary>
	/// 所有NPC的个数
	/// </summary>
	public int NpcCount;

	/// <summary>
	/// 当前NPC组数据对象
	/// </summary>
	OneGroupNPCStyleData _currentGroupData;

	/// <summary>
	/// 之前的NPC组数据对象
	/// </summary>
	OneGroupNPCStyleData _preGroupData;

	/// <summary>
	/// 是否是无限模式
	/// </summary>
	bool _isEndLess;

	/// <summary>
	/// 普通模式下两个npc之间实例化时间间隔
	/// </summary>
	float _btweenNPCAndNPCTimeGutMode;

	/// <summary>
	/// 普通模式下两个组的NPC之间实例化时间间隔
	/// </summary>
	float _btwenGroupAndGroupTimeGutMode;

	/// <summary>
	/// 无尽模式下两个npc之间实例化时间间隔
	/// </summary>
	float _btweenNPCAndNPCTimeEndLessMode;

	/// <summary>
	/// 无尽模式下两个组的NPC之间实例化时间间隔
	/// </summary>
	float _btwenGroupAndGroupTimeEndLessMode;
	#region 每次生成NPC需要一个NPC仓库
	/// <summary>
	/// 生成NPC时需要放入的NPC仓库
	/// </summary>
	public GameObject NpcGroup;
	/// <summary>
	/// Scratch state for the weighted pick in StartTheNpc. These fields only have meaning during a
	/// single pick.
	/// </summary>
	int index;
	int NPCTypeCount;
	List<OneTheNPCStyleData> dataList;
	int min;
	OneTheNPCStyleData data;
	#endregion

	#region 路线选取数据

	/// <summary>
	/// 当前场景中的所有地图中的摄像机路线集合
	/// </summary>
	List<AremCtr> _allArem = new List<AremCtr>();

	/// <summary>
	/// 最大行数，每行最多两个点
	/// </summary>
	int _maxLineNum = 2;

	/// <summary>
	/// 行几列
	/// </summary>
	int _lineLenth = 2;

	/// <summary>
	/// Holds the current map only while RandomArem removes it from the pool, and is cleared again
	/// afterwards.
	/// </summary>
	AremCtr _oldArem;

	/// <summary>
	/// 是否需要切换地图
	/// </summary>
	bool _isNeedChangeAren;

	/// <summary>
	/// 当前地图完成的行数
	/// </summary>
	int _currentAremFinshLineNum;

	/// <summary>
	/// 当前行数
	/// </summary>
	int _currentLine;

	/// <summary>
	/// 当前行走的步数
	/// </summary>
	int _currentLineStepNum;

	#endregion

	#region 记录生成点变化数据

	/// <summary>
	/// 是否初始化步骤
	/// </summary>
	bool _isInit;

	/// <summary>
	/// 上一次的 _currentViewIndex
	/// </summary>
	int _oldIndex;

	/// <summary>
	/// 是否需要播放摄像机路线动画
	/// </summary>
	bool _isNeedPlayCameraAnim;

	/// <summary>
	/// The spawn point used by the previous NPC, which RandomSpawnPoint leaves out of the next
	/// draw.
	/// </summary>
	Transform _preTra;

	#endregion

	/// <summary>
	/// 模式转化时的回调
	/// </summary>
	Action _callBack;

	/// <summary>
	/// A reused candidate list, refilled on every spawn so no allocation happens per NPC.
	/// </summary>
	List<Transform> _spawnList = new List<Transform>();

	/// <summary>
	/// 走摄像机动画的周期
	/// </summary>
	float _walkAnimLenth = 5f;

	/// <summary>
	/// 比例系数
	/// </summary>
	float _scale = .2f;

	#region 更新规则

	/// <summary>
	/// The path animator that the fade chain plays. PlayNormalCameraPathAnim and the live-mode
	/// methods replace it.
	/// </summary>
	CameraPathBezierAnimator _anim;

	#endregion

	#region 音效管理
	/// <summary>
	/// The change-mode sound. The end of each transition chain stops it if it is still set.
	/// </summary>
	AudioSource _sourcePlayerChangeView;
	#endregion

	/// <summary>
	/// Creates the root object that every spawned NPC is parented to, so all spawned NPCs stay
	/// under one object.
	/// </summary>
	void Awake() {
		Instance = this;
		NpcGroup = new GameObject("NPCGroup");
	}

	public void Init() {

		#region 根据当前工作状态配置不同的数据

		// Fixed spawn intervals in seconds. The endless group gap is 3 s and the other three
		// intervals are 2 s.
		_btweenNPCAndNPCTimeGutMode = 2f;
		_btwenGroupAndGroupTimeGutMode = 2;
		_btweenNPCAndNPCTimeEndLessMode = 2f;
		_btwenGroupAndGroupTimeEndLessMode = 3f;
		#endregion
		// Endless matches read style entry 200. Normal matches use the selected level number as
		// the key. Any other type keeps key 0 and leaves _isEndLess unchanged.
		int level = 0;
		eMatchLevelType type = GameManager.Instance.SelectedMatchLevelType;
		switch (type) {
			case eMatchLevelType.GunEndLess:
				level = 200;
				_isEndLess = true;
				break;
			case eMatchLevelType.Normal:
				level = GameManager.Instance.SelectedMatchLevel;
				_isEndLess = false;
				break;
		}
		CurrentLevelStyle = NPCStyleSingleton.Instance.NpcInstantiateTyleDic[level];
		PlayMode = GunCurrentData.GetPlayMode(GameManager.Instance.SelectedMatch, GameManager.Instance.SelectedMatch.PlayType);
		_ctr = PathCtr.Instance.GetCurrentLevelPathAremCtr(PlayMode);
		// Needs a scene object tagged "GunPoints"; every AremCtr found under it is added to
		// _allArem.
		GameObject pointsRoot = GameObject.FindGameObjectWithTag("GunPoints");
		AremCtr[] allCtrs = pointsRoot.GetComponentsInChildren<AremCtr>();
		for (int i = 0; i < allCtrs.Length; i++) {
			_allArem.Add(allCtrs[i]);
		}
		switch (type) {
			case eMatchLevelType.GunEndLess:
				RandomArem();
				break;
			case eMatchLevelType.Normal:
				GetNeedArem();
				break;
		}
		// Normal levels open on the first group's view. Endless levels open on view 1, and
		// RandomArem has already set it through RandomView.
		if (!_isEndLess) {
			UpdatePointDic(_currentArem.GetViewByIndex(CurrentLevelStyle.OneGroupNPCStyleDataList[0].ViewIndex));
		} else {

			UpdatePointDic(_currentArem.GetViewByIndex(1));
		}
		// Places the game camera on the chosen view's camera point, so play starts there without
		// any path animation.
		GameManager.Instance.GameCamera.transform.position = PointDic[ePointType.eCameraPoint].position;
		GameManager.Instance.GameCamera.transform.rotation = PointDic[ePointType.eCameraPoint].rotation;
	}

	public void StartInstantiateMonster(bool _IsNeedChangeView = false) {
		StartCoroutine(WaitTimeToStart(_IsNeedChangeView));
	}

	/// <summary>
	/// Polls once a second while spawning is paused, then waits the between-group gap for every
	/// group except index 0.
	/// </summary>
	IEnumerator WaitTimeToStart(bool _IsNeedChangeView = false) {
		while (_isPauseInstatiateNPC) {
			yield return new WaitForSeconds(1f);
		}
		float timer = 0;
		if (_isEndLess) {
			timer = _btwenGroupAndGroupTimeEndLessMode;
		} else {
			timer = _btwenGroupAndGroupTimeGutMode;
		}
		if (_currentGroupIndex != 0) {
			yield return new WaitForSeconds(timer);
		}
		// Runs Init when it has not run yet, so StartInstantiateMonster can be called first.
		if (CurrentLevelStyle == null) {
			Init();
		}
		// A group number of -1 marks endless style. The index is clamped, so once the list runs
		// out the last group repeats; with 3 groups, index 5 becomes 2.
		if (CurrentLevelStyle.TheLevelGroupNumber == -1) {
			if (_currentGroupIndex >= CurrentLevelStyle.OneGroupNPCStyleDataList.Count) {
				_currentGroupIndex = CurrentLevelStyle.OneGroupNPCStyleDataList.Count - 1;
			}
			_currentGroupData = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex];
			StartTheGroup();
			_currentGroupIndex++;
		} else if (_IsNeedChangeView) {
			if (1 < CurrentLevelStyle.TheLevelGroupNumber) {
				_preGroupData = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex - 1];
				if (_currentGroupData.ViewIndex != _preGroupData.ViewIndex) {
					_currentView = _currentArem.GetViewByIndex(_currentGroupData.ViewIndex);
					if (_currentGroupIndex > 0) {
						_currentViewIndex = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex - 1].ViewIndex;
					} else {
						_currentViewIndex = _currentGroupData.ViewIndex;
					}
					_targetViewIndex = _currentGroupData.ViewIndex;
					PlayNormalCameraPathAnim();
					StartTheGroup();
					#region 更新即将走的Group数据
					_currentGroupIndex += 1;
					if (CurrentLevelStyle.OneGroupNPCStyleDataList.Count < _currentGroupIndex + 1) {
						_currentGroupIndex = CurrentLevelStyle.OneGroupNPCStyleDataList.Count - 1;
					}
					#endregion
				}
			}
		} else if (_currentGroupIndex < CurrentLevelStyle.TheLevelGroupNumber) {

			_currentGroupData = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex];
			if (_currentGroupIndex == 0) {
				StartTheGroup();

				#region 更新即将走的Group数据

				_currentGroupIndex += 1;
				if (CurrentLevelStyle.OneGroupNPCStyleDataList.Count < _currentGroupIndex + 1) {
					_currentGroupIndex = CurrentLevelStyle.OneGroupNPCStyleDataList.Count - 1;
				}
				#endregion

			}
		}
	}

	/// <summary>
	/// Scheduled when a normal-mode group finishes and the level has more than one group. It starts
	/// the next group only if that group shares the previous group's view. A group with a different
	/// view waits for a WaitTimeToStart call with _IsNeedChangeView set.
	/// </summary>
	IEnumerator StartInstantiateMonsterNoChangeView(float _Timer) {
		while (_isPauseInstatiateNPC) {
			yield return new WaitForSeconds(1f);
		}
		yield return new WaitForSeconds(_Timer);
		if (CurrentLevelStyle.TheLevelGroupNumber == -1) {
		} else {
			// Marks, while a next group remains, that _preGroupData now holds the group being
			// counted in GetIsTheGroupAllNPCIsShow. StartTheGroup resets the flag.
			_isEnter = _currentGroupIndex < CurrentLevelStyle.TheLevelGroupNumber;
			if (_currentGroupIndex < CurrentLevelStyle.TheLevelGroupNumber) {
				_currentGroupData = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex];
				_preGroupData = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex - 1];
				if (_currentGroupData.ViewIndex == _preGroupData.ViewIndex) {
					StartTheGroup();
					_currentGroupIndex++;
				}
			}
		}
	}
	/// <summary>
	/// 每组NPC初始化
	/// </summary>
	void StartTheGroup() {
		// The per-group spawn counter restarts, so GetIsTheGroupAllNPCIsShow compares against the
		// new group from zero.
		_currentTheNpcIndex = 0;
		if (CurrentLevelStyle.TheLevelGroupNumber != -1) {
			_isEnter = false;
			// Normal mode: the camera path runs from the previous group's view index to this
			// group's, or stays on the same view for group 0.
			_currentView = _currentArem.GetViewByIndex(_currentGroupData.ViewIndex);
			if (_currentGroupIndex > 0) {
				_currentViewIndex = CurrentLevelStyle.OneGroupNPCStyleDataList[_currentGroupIndex - 1].ViewIndex;
			} else {
				_currentViewIndex = _currentGroupData.ViewIndex;
			}
			_targetViewIndex = _currentGroupData.ViewIndex;
			StartCoroutine(StartTheNpc(_btweenNPCAndNPCTimeGutMode));
		} else {
			// Endless mode: the first group keeps the view set by Init. Each later group either
			// moves to a new map or steps to the next view.
			if (_currentGroupIndex != 0) {
				if (_isNeedChangeAren) {
					RandomArem();
				} else {
					RandomView();
				}
			}
			StartCoroutine(StartTheNpc(_btweenNPCAndNPCTimeEndLessMode));
		}
		// Runs after StartCoroutine, but StartTheNpc yields before it reads PointDic, so the first
		// NPC already uses this view's points.
		UpdatePointDic(_currentView);
	}

	bool _isEnter;

	IEnumerator StartTheNpc(float _Timer) {
		while (_isPauseInstatiateNPC) {
			yield return new WaitForSeconds(1f);
		}
		yield return new WaitForSeconds(_Timer);
		NPCEntity realNpc = null;
		// Weighted pick: a roll in 0..99 lands in the slice of accumulated Rate values. With rates
		// 30, 50 and 20, a roll of 42 fails the first slice (0..29), and min becomes 30. It then
		// falls in 30..79, which selects the second type.
		index = UnityEngine.Random.Range(0, 100);
		NPCTypeCount = _currentGroupData.OneTheNPCStyleDataList.Count;
		dataList = _currentGroupData.OneTheNPCStyleDataList;
		min = 0;
		for (int i = 0; i < NPCTypeCount; i++) {
			data = dataList[i];
			// This writes the entry's Level onto the shared template in dicNPCEntity before it is
			// copied.
			if (min <= index && index < data.Rate + min) {
				realNpc = GameSingleton.Instance.dicNPCEntity[data.eNpcResName.ToString()];
				realNpc.Level = data.Level;
				break;
			} else {
				min += data.Rate;
			}
		}
		// When the rates sum to less than 100 and the roll lands above them, the first type in the
		// list is used.
		if (realNpc == null) {
			realNpc = GameSingleton.Instance.dicNPCEntity[dataList[0].eNpcResName.ToString()];
		}
		// Builds a new box entity and NPC entity from the template's values, so the level scaling
		// below changes only this NPC's copy.
		GameBoxEntity _GameBoxEntity = new GameBoxEntity(realNpc.GmBoxEntity.ResName,
															realNpc.GmBoxEntity.Name,
															realNpc.GmBoxEntity.RedValue,
															realNpc.GmBoxEntity.Harm,
															realNpc.GmBoxEntity.Score,
															realNpc.GmBoxEntity.deSpeed);
		_GameBoxEntity.GbPrefbsObject = realNpc.GmBoxEntity.GbPrefbsObject;
		#region NPC实体信息
		NPCEntity _NPCEntity = new NPCEntity(realNpc.ResName,
												realNpc.Name,
												realNpc.Level,
												realNpc.RenderColor,
												realNpc.NPCType,
												realNpc.RedValue,
												realNpc.Harm,
												realNpc.HarmDistance,
												realNpc.Score,
												realNpc.Speed,
												realNpc.deSpeed,
												_GameBoxEntity);
		_NPCEntity.NPCGMObject = realNpc.NPCGMObject;
		_NPCEntity.Level = realNpc.Level;
		// Each level above 1 adds 5 to RedValue and Score. At level 3 both rise by 10; at level 1
		// they stay unchanged.
		_NPCEntity.RedValue = _NPCEntity.RedValue + (_NPCEntity.Level - 1) * 5;
		_NPCEntity.Score = _NPCEntity.Score + (_NPCEntity.Level - 1) * 5;
		_NPCEntity.NPCMode = eNPCMode.GunModeNPC;
		#endregion
		// Must run before the position is read, because it sets eCurrentSpawnPoint.
		RandomSpawnPoint();
		GameObject npc = Instantiate(_NPCEntity.NPCGMObject) as GameObject;
		npc.transform.parent = NpcGroup.transform;
		npc.transform.position = PointDic[ePointType.eCurrentSpawnPoint].position;
		NPCController controller = npc.GetComponent<NPCController>();
		controller.MyNPCEntity = _NPCEntity;
		if (GameManager.Instance.GunModeCtrl != null) {
			GameManager.Instance.GunModeCtrl.AllNPCController.Add(controller);
		}
		_currentTheNpcIndex++;
		NpcCount++;
		// Schedules the next NPC with the mode's interval until the group count is reached. When
		// the group is full, only normal mode with more than one group schedules a follow-up here.
		if (_currentTheNpcIndex < _currentGroupData.TheGroupNPCNumber) {
			if (_isEndLess) {
				StartCoroutine(StartTheNpc(_btweenNPCAndNPCTimeEndLessMode));
			} else {
				StartCoroutine(StartTheNpc(_btweenNPCAndNPCTimeGutMode));
			}
		} else {
			if (!_isEndLess) {
				if (1 < CurrentLevelStyle.TheLevelGroupNumber) {
					StartCoroutine(StartInstantiateMonsterNoChangeView(_btwenGroupAndGroupTimeGutMode));
				}
			}
		}
	}

	/// <summary>
	/// Clears all entries, including eCurrentSpawnPoint, and refills them from the view. The
	/// "MP_Gun..." keys must exist in dicPointTransformByStr, or the dictionary indexer throws
	/// KeyNotFoundException.
	/// </summary>
	void UpdatePointDic(WayPointManager _WayPointManager) {
		PointDic.Clear();
		_WayPointManager.GetTransforms(_WayPointManager.gameObject);
		PointDic.Add(ePointType.eCameraPoint, 
			_WayPointManager.dicPointTransformByStr["MP_GunCamera"]);
		PointDic.Add(ePointType.eSpawnPoint1, _WayPointManager.dicPointTransformByStr["MP_GunNPCSpawnPoint1"]);
		PointDic.Add(ePointType.eSpawnPoint2, _WayPointManager.dicPointTransformByStr["MP_GunNPCSpawnPoint2"]);
		PointDic.Add(ePointType.eSpawnPoint3, _WayPointManager.dicPointTransformByStr["MP_GunNPCSpawnPoint3"]);
		PointDic.Add(ePointType.eSpawnPoint4, _WayPointManager.dicPointTransformByStr["MP_GunNPCSpawnPoint4"]);
	}

	/// <summary>
	/// Takes the first map whose PlayMode matches. If none matches, _currentArem stays as it was.
	/// </summary>
	void GetNeedArem() {
		int count = _allArem.Count;
		for (int i = 0; i < count; i++) {
			if (_allArem[i].PlayMode == PlayMode) {
				_currentArem = _allArem[i];
				break;
			}
		}
	}

	/// <summary>
	/// Removes the current map before the random draw, so the new map always differs from the old
	/// one, and then puts the old map back at the end of the pool.
	/// </summary>
	void RandomArem() {
		if (_currentArem != null) {
			_oldArem = _currentArem;
			_allArem.Remove(_currentArem);
			int index = UnityEngine.Random.Range(0, _allArem.Count);
			_currentArem = _allArem[index];
			_allArem.Add(_oldArem);
			_oldArem = null;
		} else {
			_currentArem = _allArem[UnityEngine.Random.Range(0, _allArem.Count)];
		}
		// Switches the camera path set to the new map's play mode, then picks a starting view on
		// that map.
		_ctr = PathCtr.Instance.GetCurrentLevelPathAremCtr(_currentArem.PlayMode);

		RandomView();
	}

	/// <summary>
	/// Fades and resets the line-walk counters. Setting _currentView to null makes RandomView treat
	/// the next map as fresh.
	/// </summary>
	void ChangeArem() {
		EndLessChangeArenAnim();
		_currentLineStepNum = 0;
		_currentLine = 0;
		_currentAremFinshLineNum = 0;
		_oldIndex = 0;
		_currentView = null;
	}

	/// <summary>
	/// Fades to 0.7 over 1 s. An Invoke after 1 s fades back and refreshes the game camera.
	/// </summary>
	void EndLessChangeArenAnim() {
		EndLessStartToBack(1f);
		Invoke("EndLessStartToWhite", 1f);
	}

	void EndLessStartToBack(float _Timer) {
		ToBack(_Timer);
	}

	void EndLessStartToWhite() {
		ToWhite(1f);
		GameManager.Instance.GunModeCtrl.UpdateGameCamer();
	}

	/// <summary>
	/// The first call only selects view 1 and sets _isInit. Maps with fewer than 6 views (2 * 3)
	/// walk one line. Each step moves to view _oldIndex + 2, and after 2 steps the map changes.
	/// </summary>
	void RandomView() {
		if (_isInit) {
			if (_currentArem.GetCurrentAremViewNum() < _maxLineNum * (_maxLineNum + 1)) {
				if (_currentView != null) {
					if (_lineLenth <= _currentLineStepNum) {
						_isNeedPlayCameraAnim = false;
						_isNeedChangeAren = true;
					} else {
						_currentView = _currentArem.GetViewByIndex(_oldIndex + 2);
						_currentLineStepNum++;
						_currentViewIndex = _oldIndex + 1;
						_targetViewIndex = _oldIndex + 2;
						_isNeedPlayCameraAnim = true;
						_isNeedChangeAren = false;
					}
				} else {
					_currentViewIndex = 0;
					_currentView = _currentArem.GetViewByIndex(_currentViewIndex + 1);
					_isNeedChangeAren = false;
					_isNeedPlayCameraAnim = false;
				}
			} else {
				if (_currentView != null) {
					if (_lineLenth <= _currentLineStepNum) {
						if (_currentAremFinshLineNum >= 2) {
							_isNeedChangeAren = true;
							_isNeedPlayCameraAnim = false;
						} else {
							if (_currentLine == 0) {
								_currentViewIndex = _lineLenth + 1;
								_currentLine = 1;
							} else if (_currentLine == 1) {
								_currentViewIndex = 0;
								_currentLine = 0;
							}
							_currentAremFinshLineNum++;
							_currentView = _currentArem.GetViewByIndex(_currentViewIndex + 1);
							EndLessChangeArenAnim();
							_currentLineStepNum = 0;
							_isNeedChangeAren = false;
							_isNeedPlayCameraAnim = false;
						}
					} else {
						// Step trace from view 1 (_oldIndex 0): the view becomes 2 and the path
						// runs from 1 to 2. The next step gives view 3 with a path from 2 to 3.
						_currentView = _currentArem.GetViewByIndex(_oldIndex + 2);
						_currentLineStepNum++;
						_currentViewIndex = _oldIndex + 1;
						_targetViewIndex = _oldIndex + 2;
						_isNeedPlayCameraAnim = true;
						_isNeedChangeAren = false;
					}
				} else {
					int index = UnityEngine.Random.Range(0, _maxLineNum);
					_currentLine = index;
					if (_currentLine == 0) {
						_currentViewIndex = index;
					} else if (_currentLine == 1) {
						_currentViewIndex = _currentLine + _lineLenth;
					}
					_currentView = _currentArem.GetViewByIndex(_currentViewIndex + 1);
					_isNeedChangeAren = false;
					_isNeedPlayCameraAnim = false;
				}
			}
			if (_isNeedPlayCameraAnim) {
				PlayNormalCameraPathAnim();
			}
			// ChangeArem resets the walk, and RandomArem calls RandomView again with _currentView
			// null, so the new map starts at a fresh view.
			if (_isNeedChangeAren) {
				ChangeArem();
				RandomArem();
			}
			_oldIndex = _currentViewIndex;
		} else {
			_currentViewIndex = 0;
			_currentView = _currentArem.GetViewByIndex(_currentViewIndex + 1);
			_isInit = true;
		}
		// Requires GameManager.Instance.GunModeCtrl to be set, because it is used here without a
		// null check.
		UpdatePointDic(_currentView);
		GameManager.Instance.GunModeCtrl.UpdateGameCamer();
		GameManager.Instance.GunModeCtrl.UpdateNPCTargetPosition();
		CameraController.Instance.UpdateCameraPosition();
	}

	void RandomSpawnPoint() {
		_spawnList.Clear();
		_spawnList.Add(PointDic[ePointType.eSpawnPoint1]);
		_spawnList.Add(PointDic[ePointType.eSpawnPoint2]);
		_spawnList.Add(PointDic[ePointType.eSpawnPoint3]);
		_spawnList.Add(PointDic[ePointType.eSpawnPoint4]);
		// Leaves out the previous point so consecutive NPCs do not share a point. If the view
		// changed, the old point is not in the list, and all four points stay available.
		if (_preTra != null) {
			if (_spawnList.Contains(_preTra)) {
				_spawnList.Remove(_preTra);
			}
		}
		int index = UnityEngine.Random.Range(0, _spawnList.Count);
		if (PointDic.ContainsKey(ePointType.eCurrentSpawnPoint)) {
			PointDic[ePointType.eCurrentSpawnPoint] = _spawnList[index];
		} else {
			PointDic.Add(ePointType.eCurrentSpawnPoint, _spawnList[index]);
		}
		_preTra = _spawnList[index];
	}

	/// <summary>
	/// Hides the "GunModel" layer while the start path plays. When the path finishes, the view
	/// fades dark, then clears, runs _CallBack and places the camera on the camera point.
	/// </summary>
	public void StartGunModeCameraPathAnim(Action _CallBack) {
		iTween.CameraFadeAdd();
		CameraPathBezierAnimator anim = _ctr.GetStartGunModePath();
		anim.AnimationFinished += StartToBackBeforeGunMode;
		anim.Play();
		_callBack = _CallBack;
		DorraNexToolSingleton.Instance.RemoveCameraCullingMask("GunModel");
		_sourcePlayerChangeView = NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/ChangeMode/ChangeMode"]);
	}

	void StartToBackBeforeGunMode() {
		ToBack(.2f, "StartToWhiteInBeforeGunMode");
	}

	void StartToWhiteInBeforeGunMode() {
		ToWhite(.2f);
		if (_callBack != null) {
			_callBack();
		}
		GameManager.Instance.GameCamera.transform.position = PointDic[ePointType.eCameraPoint].position;
		GameManager.Instance.GameCamera.transform.rotation = PointDic[ePointType.eCameraPoint].rotation;
		DorraNexToolSingleton.Instance.AddCameraCullingMask("GunModel");
		if (_sourcePlayerChangeView != null) {
			_sourcePlayerChangeView.Stop();
		}
	}

	/// <summary>
	/// Does nothing while a GunModeCtrl exists and the game is not in the Gaming status.
	/// </summary>
	public void PlayNormalCameraPathAnim() {
		// Does nothing outside the Gaming status, so no camera move starts during other states.
		if (GameManager.Instance.GunModeCtrl != null && GameManager.Instance.GunModeCtrl.GmStatusController.CurrentStatus.StatusType != eGameStatus.Gaming) {
			return;
		}
		_anim = _ctr.GetPath(_currentViewIndex, _targetViewIndex);
		// Removing ShowUI before adding it keeps exactly one subscription when the same animator
		// is reused.
		_anim.AnimationFinished -= GameManager.Instance.GameUIController.ShowUI;
		_anim.AnimationFinished += GameManager.Instance.GameUIController.ShowUI;
		// The path length drives every fade time in the chain that StartCameraFadeNormal begins.
		_walkAnimLenth = _anim.pathTime;
		StartCameraFadeNormal();
		GameManager.Instance.GameUIController.HideUI();
	}

	/// <summary>
	/// Switches the path set to Live mode before taking the end path. Unlike PlayLiveModePathAnim,
	/// it plays no change-mode sound here.
	/// </summary>
	public void PlayRecuseModePathAnim() {
		GameManager.Instance.PlayerIsGod = true;
		GameManager.Instance.GunModeCtrl.AddCurrentCarInTargetPoint();
		_ctr = PathCtr.Instance.GetCurrentLevelPathAremCtr(eMatchPlayMode.Live);
		_anim = _ctr.GetLiveModeEndPath();
		_walkAnimLenth = _anim.pathTime;
		StartCameraFadeLiveEndPath();
		GameManager.Instance.GameUIController.HideUI();
		_anim.AnimationFinished += GameManager.Instance.GameUIController.ShowUI;
		_anim.AnimationFinished += GameManager.Instance.GunModeCtrl.LiveModePathFinshCallBackMethod;
	}

	public void PlayLiveModePathAnim() {
		GameManager.Instance.PlayerIsGod = true;
		GameManager.Instance.GunModeCtrl.AddCurrentCarInTargetPoint();
		_anim = _ctr.GetLiveModeEndPath();
		_walkAnimLenth = _anim.pathTime;
		StartCameraFadeLiveEndPath();
		GameManager.Instance.GameUIController.HideUI();
		_anim.AnimationFinished += GameManager.Instance.GameUIController.ShowUI;
		_anim.AnimationFinished += GameManager.Instance.GunModeCtrl.LiveModePathFinshCallBackMethod;
		_sourcePlayerChangeView = NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/ChangeMode/ChangeMode"]);
	}

	public void PlayGunChangeBulletAnim() {
		CurrentCameraTra = NPCSpawnCtr.Instance.PointDic[ePointType.eCameraPoint];
		GunController.Instance.ChangeCartridge();
		if (_sourcePlayerChangeView != null) {
			_sourcePlayerChangeView.Stop();
		}
	}

	/// <summary>
	/// Pauses the live timer in Live mode, disables gun input and hides the "GunModel" layer. It
	/// then pauses spawning before the fade chain starts.
	/// </summary>
	public void StartCameraFadeNormal() {
		if (PlayMode == eMatchPlayMode.Live) {
			GameManager.Instance.GunModeCtrl.PauseLiveTimeRun();
		}
		GunController.Instance.enabled = false;
		GameUIController.Instance.HideUI();
		DorraNexToolSingleton.Instance.RemoveCameraCullingMask("GunModel");
		_isPauseInstatiateNPC = true;
		// With a path length of 5 and a scale of 0.2, the view fades dark for 1 s, clears for 1 s
		// while the path plays, waits 3 s, then fades dark for 1 s. The dark, clear and dark
		// phases last 5 s, matching the path time.
		ToBack(_walkAnimLenth * _scale, "StartPlayWalkAnim");
		_sourcePlayerChangeView = NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/ChangeMode/ChangeMode"]);
	}

	public void StartPlayWalkAnim() {
		_anim.Play();
		ToWhite(_walkAnimLenth * _scale, "WaitTimeToShow");
	}

	public void WaitTimeToShow() {
		Invoke("StartToBack", (_walkAnimLenth) * (1 - _scale * 2));
	}

	public void StartToBack() {
		ToBack(_walkAnimLenth * _scale, "EndWalkAnim");
	}
	public void EndWalkAnim() {
		if (_sourcePlayerChangeView != null) {
			_sourcePlayerChangeView.Stop();
		}
		GunController.Instance.enabled = true;
		GameManager.Instance.MinusHp(0);
		GameUIController.Instance.ShowUI();
		DorraNexToolSingleton.Instance.AddCameraCullingMask("GunModel");
		_isPauseInstatiateNPC = false;
		if (PlayMode == eMatchPlayMode.Live) {
			GameManager.Instance.GunModeCtrl.ContinueLiveTimeRun();
		}
		// Reverses the setup from StartCameraFadeNormal and resumes spawning. The final fade to
		// clear ends in PlayGunChangeBulletAnim.
		ToWhite(_walkAnimLenth * _scale, "PlayGunChangeBulletAnim");
		GameManager.Instance.GunModeCtrl.UpdateNPCTargetPosition();
		GameManager.Instance.GunModeCtrl.UpdateGameCamer();
	}

	/// <summary>
	/// Plays the end path at once, then fades dark and clear. Spawning stays paused until
	/// EndLiveModePathAnim.
	/// </summary>
	public void StartCameraFadeLiveEndPath() {
		iTween.CameraFadeAdd();
		_anim.Play();
		GunController.Instance.enabled = false;
		_sourcePlayerChangeView = NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/ChangeMode/ChangeMode"]);
		_isPauseInstatiateNPC = true;
		ToBack(_walkAnimLenth * _scale, "StartPlayWalkAnimLiveEndPath");
	}

	public void StartPlayWalkAnimLiveEndPath() {
		ToWhite(_walkAnimLenth * _scale, "EndLiveModePathAnim");
	}

	public void EndLiveModePathAnim() {
		GunController.Instance.enabled = true;
		if (_sourcePlayerChangeView != null) {
			_sourcePlayerChangeView.Stop();
		}
		_isPauseInstatiateNPC = false;
	}

	#region Camera控制定制

	/// <summary>
	/// Darkens to 0.7, not fully black. With a callback, the fade ignores the time scale and calls
	/// the named method on this GameObject when it completes. A null name also takes the callback
	/// branch, whereas ToWhite treats it as empty.
	/// </summary>
	void ToBack(float _Timer,string _CallBackMethod = "") {
		if (_CallBackMethod == string.Empty) {
			iTween.CameraFadeTo(iTween.Hash("amount", 0.7f, "time", _Timer));
		} else {
			iTween.CameraFadeTo(iTween.Hash("amount", 0.7f,
											"time", _Timer,
											"ignoretimescale", true,
											"oncomplete", _CallBackMethod,
											"oncompletetarget", gameObject));
		}
		if (GunShootIconCtr.Instance != null) {
			GunShootIconCtr.Instance.HideIcon();
		}
		DoubleKillSingleton.Instance.HideDoubleKillInChangeView();
	}

	/// <summary>
	/// Fades fully clear. A named callback must be a method on this GameObject.
	/// </summary>
	void ToWhite(float _Timer, string _CallBackMethod = "") {
		if (string.IsNullOrEmpty(_CallBackMethod)) {
			iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", _Timer));
		} else {
			iTween.CameraFadeTo(iTween.Hash("amount", 0,
											"time", _Timer,
											"ignoretimescale", true,
											"oncomplete", _CallBackMethod,
											"oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// Reports whether the group's spawn count has been reached; with a group size of 5, an index
	/// of 5 returns true. In normal mode, while _isEnter is set, it compares against the previous
	/// group's size.
	/// </summary>
	public bool GetIsTheGroupAllNPCIsShow() {
		if (_isEndLess) {
			_isFinshed = _currentGroupData.TheGroupNPCNumber <= _currentTheNpcIndex;
		} else {
			if (_isEnter) {
				_isFinshed = _preGroupData.TheGroupNPCNumber <= _currentTheNpcIndex;
			} else {
				_isFinshed = _currentGroupData.TheGroupNPCNumber <= _currentTheNpcIndex;
			}
		}
		return _isFinshed;
	}

	/// <summary>
	/// Holds the last result computed by GetIsTheGroupAllNPCIsShow.
	/// </summary>
	bool _isFinshed;

	#endregion
}
