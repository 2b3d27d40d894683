/*
 * Holds per-match gun-mode state and sets the play mode from the level's play type at
 * construction; the timer, camera and survive fields start at defaults.
 */
using UnityEngine;

public class GunCurrentData
{
	public eMatchPlayMode PlayMode = eMatchPlayMode.Kill;

	public bool IsPauseTimer = false;
	public Vector3 LastCameraPos = Vector3.zero;
	public float SurviveTimer = 0;
	public bool IsSurviveMode = false;

	private GunController GunController;

	public GunCurrentData(MatchLevel _MatchLevel)
	{
		PlayMode = GetPlayMode(_MatchLevel,_MatchLevel.PlayType);
	}

	public static eMatchPlayMode GetPlayMode(MatchLevel _MatchLevel,eMatchLevelPlayType _PlayType)
	{
		// EarlyCar takes the level's late mode, and EarlyGun and OnlyGun take its early mode.
		// OnlyCar and any other type fall back to Collect.
		eMatchPlayMode _Mode = eMatchPlayMode.Collect;
		switch (_PlayType)
		{
		case eMatchLevelPlayType.EarlyCar:
			_Mode = _MatchLevel.LatePlayMode;
			break;
		case eMatchLevelPlayType.EarlyGun:
			_Mode = _MatchLevel.EarlyPlayMode;
			break;
		case eMatchLevelPlayType.OnlyCar:
			break;
		case eMatchLevelPlayType.OnlyGun:
			_Mode = _MatchLevel.EarlyPlayMode;
			break;
		default:
			
			break;
		}
		return _Mode;
	}
}
