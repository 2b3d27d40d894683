using UnityEngine;

/// <summary>
/// Task list: one row per task of TaskSingleton, showing its goal and reward; a finished, unclaimed
/// task's reward is claimed with the row's get button.
/// </summary>
public class TaskWidget : MonoBehaviour
{
	private UIGrid _grid;
	private UIButton _taskBackBtn;
	private EventDelegate _taskBackDel;
	
	// Use this for initialization
	void Start ()
	{
		Init ();
	}
	
	private void Init()
	{
		_grid = transform.FindChild ("TaskSpriteBg/Grid").GetComponent<UIGrid>();
		_taskBackBtn = transform.FindChild ("TaskSpriteBg/BackBtn").GetComponent<UIButton>();
		_taskBackDel = new EventDelegate (this, "OnBackClick");
		_taskBackBtn.onClick.Add (_taskBackDel);
		
		// Marks the tasks whose condition is met by now, as the garage's badge count does.
		TaskSingleton.Instance.GetPlayerFinshTaskNum ();
		GameObject _itemPrefab = Resources.Load ("UI/BeforeInGame/Task/TaskItem") as GameObject;
		foreach (TaskEntity[] _TaskEntityArray in TaskSingleton.Instance.MyTaskEntityList)
		{
			for (int i = 0; i < _TaskEntityArray.Length; i++)
			{
				TaskEntity _TaskEntity = _TaskEntityArray[i];
				Transform _itemTra = NGUITools.AddChild (_grid.gameObject, _itemPrefab).transform;
				_itemTra.FindChild ("GoalLabel").GetComponent<UILabel>().text = _TaskEntity.ConditionType.ToString () + " " + _TaskEntity.FullConditionNum.ToString ();
				_itemTra.FindChild ("RewardLabel").GetComponent<UILabel>().text = _TaskEntity.RewardType.ToString () + " *" + _TaskEntity.RewardNum.ToString ();
				UIButton _getBtn = _itemTra.FindChild ("GetBtn").GetComponent<UIButton>();
				_getBtn.onClick.Add (new EventDelegate (() => GetRewardOnClick (_TaskEntity, _getBtn)));
				UpdateBtnIsCanClick (_TaskEntity, _getBtn);
			}
		}
		_grid.Reposition ();
	}
	
	private void UpdateBtnIsCanClick(TaskEntity _TaskEntity, UIButton _GetBtn)
	{
		bool _isCanGet = _TaskEntity.IsFinshed && !_TaskEntity.IsGetReward;
		_GetBtn.enabled = _isCanGet;
		_GetBtn.GetComponent<UISprite>().color = _isCanGet ? Color.white : Color.grey;
	}
	
	private void GetRewardOnClick(TaskEntity _TaskEntity, UIButton _GetBtn)
	{
		// GetRewardTask pays only a finished, unclaimed task; the top bar is refreshed by PaySingleton,
		// the garage's badge when the garage shows again.
		if (TaskSingleton.Instance.GetRewardTask (_TaskEntity))
		{
			NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/get"]);
		}
		UpdateBtnIsCanClick (_TaskEntity, _GetBtn);
	}
	
	private void OnBackClick()
	{
		BeforeInGameController.Instance.HideB (this.GetComponent<UIWidget>());
		InfoSingleton.Instance.Quit();
	}
}
