/*
 * Shows one day cell of the sign-in row. Awake binds the labels and sprites, and UpdateInfoMessage
 * redraws them from a SignedEntity.
 */
using UnityEngine;

public class SingedInItem : MonoBehaviour
{
	
	private UILabel _dayLabel;//哪一天
	private UISprite _concreteProductBg;//每天赠送的实物
	private UISprite _isGetSprite;//今天是否获取了，获取了，遮盖sprite应该打开
	private UILabel _numLabel;//获取的个数
	
	void Awake()
	{
		Init();
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	private void Init()
	{
		_dayLabel = transform.FindChild ("DayLabel").GetComponent<UILabel>();
		_concreteProductBg = transform.FindChild ("ConcreteProductBg").GetComponent<UISprite>();
		_isGetSprite = transform.FindChild ("Sprite").GetComponent<UISprite>();
		_numLabel = transform.FindChild ("NumLabel").GetComponent<UILabel>();
	}
	
	public void UpdateInfoMessage(SignedEntity _SignedEntity ,int _Index)
	{
		// For example, Day 3 with Count 5 shows "Day3" and "*5".
		this._dayLabel.text = "Day" + _SignedEntity.Day.ToString ();
		this._concreteProductBg.spriteName = _SignedEntity.IconName;
		this._concreteProductBg.MakePixelPerfect ();
		this._numLabel.text = "*" + _SignedEntity.Count.ToString ();
		if (_Index == 0) 
		{
			this._isGetSprite.gameObject.SetActive(false);
		}
		
		// A claimed day shows the overlay sprite and hides the count. An unclaimed day does the
		// reverse, so each call sets both states.
		if (_SignedEntity.isGet) 
		{
			this._isGetSprite.gameObject.SetActive(true);
			this._numLabel.gameObject.SetActive(false);
		}
		else
		{
			this._isGetSprite.gameObject.SetActive(false);
			this._numLabel.gameObject.SetActive(true);
		}
	}
}
