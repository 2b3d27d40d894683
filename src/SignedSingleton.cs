/*
 * SignedSingleton runs the daily sign-in rewards. On first use it copies every SignedEntity from
 * GameSingleton into AllSignedList, builds a seven-entry queue for the current week (fresh or
 * restored from PlayerPrefs) and checks whether today already has a sign-in marker. AllSignedList
 * is read as consecutive groups of seven, one per week, and _index selects the group. The queue
 * holds references to list entries, so changing isGet or Day on a queued entity changes the list
 * entry too. CurrentSignedOnClick grants a reward and rotates the queue, and SaveSingletonInfo
 * must be called to persist that queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SignedSingleton
{
    #region 源

    /// <summary>
    /// 存储所有的签到实体信息
    /// </summary>
    List<SignedEntity> AllSignedList = new List<SignedEntity>();

    /// <summary>
    /// 所有实体的个数
    /// </summary>
    private int _allSignedEntityCount;
    /// <summary>
    /// 存储当前签到实体信息
    /// </summary>
    public Queue MyNowSignedQueue = new Queue();

    /// <summary>
    /// Selects list entries _index*7 through _index*7+6; for example, index 2 covers entries 14 to
    /// 20.
    /// </summary>
    private int _index = 0;

    /// <summary>
    /// UpdateNowSignedQueue rebuilds the queue and invokes this only when it is set.
    /// </summary>
    public Action ChangeWeekDel;

    private int _oneSignedQueueCount = 7;

    /// <summary>
    /// 当前是否可以签到
    /// </summary>
    public bool NowIsCanSignedIn = true;

    #endregion

    #region 签到日期判断已经在当前日期是否已经签到源数据

    private DateTime _dateTime;

    private int _year;
    private int _month;
    private int _day;

    /// <summary>
    /// Local date as the year followed by a two-digit month and a two-digit day. It is used as the
    /// suffix of the per-day marker key.
    /// </summary>
    private string _yearMonthDay;
    #endregion

    #region 构造函数
    private SignedSingleton()
    {
        Init();
    }

    private class GetSignedSingleton
    {
        internal static readonly SignedSingleton ins = new SignedSingleton();
    }

    public static SignedSingleton Instance
    {
        get { return GetSignedSingleton.ins; }
    }
    #endregion

    private void Init()
    {
        InitGetAllSignedEntity();

        InitNowSignedEntityArray();

        InitSignedInDataInfo();
    }

    /// <summary>
    /// 初始化当前时间信息
    /// </summary>
    public void InitSignedInDataInfo()
    {
        _dateTime = DateTime.Now;
        _year = _dateTime.Year;
        _month = _dateTime.Month;
        _day = _dateTime.Day;
        _yearMonthDay = _year.ToString() + _month.ToString("00") + _day.ToString("00");

        // True when no marker exists for today. Because the date is read only here, the flag
        // changes at midnight only if this method is called again.
        NowIsCanSignedIn = !GetSignedInDataInfo();
    }

    /// <summary>
    /// 当前日期是否已经签到过
    /// </summary>
    private bool GetSignedInDataInfo()
    {
        // Any non-empty stored string counts as already signed in for that date.
        string strValue = PlayerPrefs.GetString("Signed_RealData_" + _yearMonthDay, string.Empty);

        if (strValue == string.Empty)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 保存当前时间信息
    /// </summary>
    private void SaveSignedInDataInfo()
    {
        PlayerPrefs.SetString("Signed_RealData_" + _yearMonthDay, _yearMonthDay);
    }

    /// <summary>
    /// 初始化所有签到一周所有签到数据
    /// </summary>
    public void InitGetAllSignedEntity()
    {
        // Later divided by 7 to give the number of weeks, so entries past the last full group of
        // seven are never reached.
        _allSignedEntityCount = GameSingleton.Instance.dicSignedEntity.Count;

        foreach (KeyValuePair<int, SignedEntity> item in GameSingleton.Instance.dicSignedEntity)
        {
            // New SignedEntity objects are built here, so setting isGet and Day on them leaves
            // GameSingleton's own entries untouched.
            AllSignedList.Add(new SignedEntity(item.Value.Id,item.Value.EntityType,item.Value.IconName,item.Value.Name,item.Value.Des,item.Value.Count,item.Value.ePropName));
        }
    }

    private void InitNowSignedEntityArray()
    {
        // A missing key reads as an empty string, so the first run takes the fresh branch with
        // _index 0. The fresh branch needs at least seven entries.
        bool isSaved = PlayerPrefs.GetString("Signed_IsSaved") == "True";
        if (!isSaved)
        {
            MyNowSignedQueue.Clear();
            for (int i = 0; i < _oneSignedQueueCount; i++)
            {
                if (AllSignedList[(_index * _oneSignedQueueCount) + i] != null)
                {
                    SignedEntity entityTemp = AllSignedList[(_index * _oneSignedQueueCount) + i];
                    entityTemp.isGet = false;
                    entityTemp.Day = i + 1;
                    MyNowSignedQueue.Enqueue(entityTemp);
                }
            }
        }
        else
        {
            SignedEntity entityTemp = null;
            bool isGetTemp = false;
            int dayTemp = 0;
            // Restores the week index first so that the slot lookups below use it. Each slot's
            // saved Day picks entry _index*7 + Day - 1, which keeps the rotated order: saved days
            // 4,5,6,7,1,2,3 restore a queue whose head is day 4.
            this._index = PlayerPrefs.GetInt("Signed_WeekIndex");
            for (int i = 0; i < _oneSignedQueueCount; i++)
            {
                dayTemp = PlayerPrefs.GetInt("Signed_Day_" + i.ToString());
                entityTemp = AllSignedList[(_index * _oneSignedQueueCount) + (dayTemp - 1)];
                isGetTemp = PlayerPrefs.GetString("Signed_IsGeted_" + i.ToString()) == "True";
                entityTemp.isGet = isGetTemp;
                entityTemp.Day = dayTemp;
                MyNowSignedQueue.Enqueue(entityTemp);
            }

            this._index = PlayerPrefs.GetInt("Signed_WeekIndex");
        }
    }

    /// <summary>
    /// 获取自己的签到队列
    /// </summary>
    public object[] GetMySignedQuequ()
    {
        return this.MyNowSignedQueue.ToArray();
    }

    /// <summary>
    /// 根据索引获取一周的签到实体数组
    /// </summary>
    public object[] GetNowSignedEntityArray()
    {
        // Resets the current week to days 1 to 7, all unclaimed, in list order.
        MyNowSignedQueue.Clear();
        for (int i = 0; i < _oneSignedQueueCount; i++)
        {
            if (AllSignedList[(_index * _oneSignedQueueCount) + i] != null)
            {
                SignedEntity entityTemp = AllSignedList[(_index * _oneSignedQueueCount) + i];
                entityTemp.isGet = false;
                entityTemp.Day = i + 1;
                MyNowSignedQueue.Enqueue(entityTemp);
            }
        }

        return MyNowSignedQueue.ToArray();
    }

    /// <summary>
    /// 当前签到实体点击
    /// </summary>
    /// <param name="_SignedEntity">_SignedEntity.</param>
    public string CurrentSignedOnClick(SignedEntity _SignedEntity)
    {
        // Copper rewards and props the hero does not own return an empty name.
        string strName = string.Empty;

        switch (_SignedEntity.EntityType)
        {
            case eEntityType.CopperCoin:
                PaySingleton.Instance.GetCopper(_SignedEntity.Count);
                break;
            case eEntityType.GoldCoin:
                PaySingleton.Instance.GetGold(_SignedEntity.Count);
                strName = "Coin";
                break;
            case eEntityType.Diammon:
                PaySingleton.Instance.GetDiammon(_SignedEntity.Count);
                 strName =   "Diamonds";
                break;
            case eEntityType.Prop:
                strName = GetPropBySignedEntity(_SignedEntity); 
                break;
        }

        _SignedEntity.isGet = true;

        // The rotation acts on the queue head, not on _SignedEntity. The two stay in step only
        // when the caller passes the head returned by GetMySignedPeek.
        UpdateNowSignedQueue();

        HeroEntity.Instance.SignINCount++;

        // Saving today's marker and then re-reading it sets NowIsCanSignedIn to false until the
        // date changes.
        SaveSignedInDataInfo();

        InitSignedInDataInfo();

        return strName;
    }

    public void UpdateNowSignedQueue()
    {
        // A claimed day other than 7 moves from the head to the tail: 1..7 becomes 2..7,1. After
        // six claims the head is day 7, and claiming it advances _index, wrapping by the number of
        // weeks; with 4 weeks, index 3 goes to 0. This needs at least seven entries, or the
        // modulus divides by zero.
        SignedEntity tempLast = (SignedEntity)MyNowSignedQueue.Dequeue();
        if (tempLast.Day == _oneSignedQueueCount)
        {
            _index++;
            _index = _index % (_allSignedEntityCount / _oneSignedQueueCount);
            if (ChangeWeekDel != null)
            {
                GetNowSignedEntityArray();
                ChangeWeekDel();
            }
        }
        else
        {
            MyNowSignedQueue.Enqueue(tempLast);
        }
    }

    /// <summary>
    /// 获取当前签到队列头部元素
    /// </summary>
    public SignedEntity GetMySignedPeek()
    {
        return (SignedEntity)MyNowSignedQueue.Peek();
    }

    /// <summary>
    /// 根据签到队列返回道具名称
    /// </summary>
    /// <param name="_SignedEntity">_SignedEntity.</param>
    private string GetPropBySignedEntity(SignedEntity _SignedEntity)
    {
        string strTemp = string.Empty;
        // The count is added only to a prop the hero already has with the same ePropName;
        // otherwise nothing is granted.
        foreach (PropEntity item in HeroEntity.Instance.MyPropList)
        {
            if (_SignedEntity.ePropName == item.ePropName)
            {
                item.Count += _SignedEntity.Count;
                strTemp = item.Name;
                break;
            }
        }
        return strTemp;
    }

    public void SaveSingletonInfo()
    {
        // Saves each slot in current queue order. bool.ToString yields "True" or "False", which
        // matches the == "True" test on load, and the load path rebuilds slots from Day rather
        // than Id.
        object[] objArray = GetMySignedQuequ();
        List<SignedEntity> tempList = new List<SignedEntity>();
        foreach (object item in objArray)
        {
            tempList.Add((SignedEntity)item);
        }

        SignedEntity[] entityArray = tempList.ToArray();

        for (int i = 0; i < entityArray.Length; i++)
        {
            PlayerPrefs.SetInt("Signed_Id_" + i.ToString(), entityArray[i].Id);
            PlayerPrefs.SetInt("Signed_Day_" + i.ToString(), entityArray[i].Day);
            PlayerPrefs.SetString("Signed_IsGeted_" + i.ToString(), entityArray[i].isGet.ToString());
        }

        PlayerPrefs.SetInt("Signed_WeekIndex", this._index);

        // Makes the next launch restore this queue instead of starting a fresh week.
        PlayerPrefs.SetString("Signed_IsSaved", "True");
    }
}
