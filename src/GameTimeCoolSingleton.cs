/*
 * Keeps one cooldown start time for each endless mode, gun and car. Both times are loaded from
 * PlayerPrefs when the single instance is built, and both are written back whenever either one is
 * set. They are stored as text in the form year,month,day,hour,minute,second. Missing or
 * unparsable text loads as DateTime.MaxValue, which GetDateTime(eMatchLevelType) also returns for
 * any other mode type.
 */
using UnityEngine;
using System;

public class GameTimeCoolSingleton {
	/// <summary>
	/// The static initializer runs the private constructor, so the saved times are read once, on
	/// first use of the class.
	/// </summary>
	public static readonly GameTimeCoolSingleton Instance = new GameTimeCoolSingleton();

	private GameTimeCoolSingleton(){
		Init ();
	}

	DateTime _startCarEndLessTime;
	DateTime _startGunEndLessTime;

	private void Init(){
		GetDateTime();
	}

    /// <summary>
    /// 获取游戏CD时间（最大值 代表 己离线时间较长）
    /// </summary>
	public DateTime GetDateTime(eMatchLevelType _Type){
		DateTime _Time = DateTime.MaxValue;
		switch(_Type){
		case eMatchLevelType.GunEndLess:
			_Time = _startGunEndLessTime;
			break;
		case eMatchLevelType.CarEndLess:
			_Time = _startCarEndLessTime;
			break;	
		}

		return _Time;
	}

	/// <summary>
	/// Sets only the matching mode's start time, but then saves both modes; any other mode type
	/// changes nothing yet still triggers the save.
	/// </summary>
	public void StartGameTimeCd(eMatchLevelType _Type, DateTime _Time){
		switch(_Type){
		case eMatchLevelType.GunEndLess:
			_startGunEndLessTime = _Time;
			break;
		case eMatchLevelType.CarEndLess:
			_startCarEndLessTime = _Time;
			break;		
		}
		
		SaveDateTime ();
	}
	
	private void GetDateTime(){
		string _StrCarEndLessTime = PlayerPrefs.GetString ("Key_GameTimeCd_CarEndLessDateTime", string.Empty);
		string _StrGunEndLessTime = PlayerPrefs.GetString ("Key_GameTimeCd_GunEndLessDateTime", string.Empty);
		_startCarEndLessTime = GetDateTime (_StrCarEndLessTime);
		_startGunEndLessTime = GetDateTime (_StrGunEndLessTime);
	}
	
	private void SaveDateTime(){
		// Only whole seconds are written, so any sub-second part of the time is dropped when it is
		// reloaded.
		string _StrCarEndLessTime = _startCarEndLessTime.Year + "," 
			+ _startCarEndLessTime.Month + "," 
				+ _startCarEndLessTime.Day + ","
				+ _startCarEndLessTime.Hour + ","
				+ _startCarEndLessTime.Minute + ","
				+ _startCarEndLessTime.Second;

		string _StrGunEndLessTime = _startGunEndLessTime.Year + "," 
			+ _startGunEndLessTime.Month + "," 
				+ _startGunEndLessTime.Day + ","
				+ _startGunEndLessTime.Hour + ","
				+ _startGunEndLessTime.Minute + ","
				+ _startGunEndLessTime.Second;

		PlayerPrefs.SetString ("Key_GameTimeCd_CarEndLessDateTime", _StrCarEndLessTime);
		PlayerPrefs.SetString ("Key_GameTimeCd_GunEndLessDateTime", _StrGunEndLessTime);
	}
	
	private DateTime GetDateTime(string _Str){
		// An empty string splits into a single element, so reading index 1 throws and the catch
		// returns MaxValue; any non-numeric or out-of-range field ends the same way.
		string[] _Ary = _Str.Split (',');
		DateTime _DateTime;
		try{
			int _Year = int.Parse (_Ary [0]);
			int _Month = int.Parse (_Ary [1]);
			int _Day = int.Parse (_Ary [2]);
			int _Hour = int.Parse (_Ary [3]);
			int _Minute = int.Parse (_Ary [4]);
			int _Second = int.Parse (_Ary [5]);
			_DateTime = new DateTime (_Year, _Month, _Day, _Hour, _Minute, _Second);
		}catch{
			_DateTime = DateTime.MaxValue;
		}
			
		return _DateTime;
	}
}
