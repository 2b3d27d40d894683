/*
 * Gathers the PathAremCtr components under this object once in Awake and serves them through the
 * static Instance, looked up by play mode or by index.
 */
using UnityEngine;

public class PathCtr : MonoBehaviour {

	public static PathCtr Instance;

	private PathAremCtr[] _pathCtrArray;//通路数组

	// Use this for initialization
	void Awake () {
		Instance = this;
		Init();
	}

	void Init()
	{
		_pathCtrArray=GetComponentsInChildren<PathAremCtr>();
	}

	/// <summary>
	/// 获取当前游戏模式的通路组件
	/// </summary>
	public PathAremCtr GetCurrentLevelPathAremCtr(eMatchPlayMode _eMatchPlayMode)
	{
		PathAremCtr currPathCtr=null;
		for (int i = 0; i < _pathCtrArray.Length; i++) 
		{
			// The first child whose PlayMode matches wins; with no match the result stays null.
			if(_pathCtrArray[i].PlayMode == _eMatchPlayMode)
			{
				currPathCtr = _pathCtrArray[i];
				break;
			}
		}
		return currPathCtr;
	}

	public PathAremCtr GetPathAremCtrByIndex(int _Index)
	{
		return _pathCtrArray[_Index];
	}
}
