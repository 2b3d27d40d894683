/*
 * Builds the statistics list. Awake fixes the display order of the statistic types. Start
 * instantiates one StatisticsItem per type in that order, lets each row fill itself through
 * SetType, then resets the scroll to the top and fades the list in.
 */
using UnityEngine;

public class StatisticsWidget : MonoBehaviour
{
    private UIGrid _grid;

    private UIScrollBar _scrollBar;

    //type 数组
    private eStatisticsType[] _eStatisticsTypeArray;
    //type 数量
    int _eStatisticsTypeNum = 10;

    private TweenAlpha _alphaTween;

    void Awake()
    {
        Init();
    }

    void Start()
    {
        GameObject gridItemPrefeb = Resources.Load("UI/BeforeInGame/PlayerFile/StatisticsItem") as GameObject;
        for (int i = 0; i < _eStatisticsTypeNum; i++)
        {
            //实例化
            StatisticsItem _StatisticsItem = NGUITools.AddChild(_grid.gameObject, gridItemPrefeb).GetComponent<StatisticsItem>();
            //根据type设置UI
            _StatisticsItem.SetType(_eStatisticsTypeArray[i]);
            _grid.AddChild(_StatisticsItem.transform);
        }

        // A value of zero moves the scroll bar to its start, so the list opens at the first row.
        _scrollBar.value = 0;

        _alphaTween.PlayForward();
    }

    void Init()
    {
        _grid = transform.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
        _scrollBar = transform.FindChild("Scroll Bar").GetComponent<UIScrollBar>();
        _alphaTween = GetComponent<TweenAlpha>();
        // The array order set below is the on-screen order of the rows.
        _eStatisticsTypeArray = new eStatisticsType[_eStatisticsTypeNum];

        _eStatisticsTypeArray[0] = eStatisticsType.ePlayerLevel;
        _eStatisticsTypeArray[1] = eStatisticsType.eTask;
        _eStatisticsTypeArray[2] = eStatisticsType.eKillNPC;
        _eStatisticsTypeArray[3] = eStatisticsType.eHitObstacle;
        _eStatisticsTypeArray[4] = eStatisticsType.eHaveCar;
        _eStatisticsTypeArray[5] = eStatisticsType.eHaveGun;
        _eStatisticsTypeArray[6] = eStatisticsType.eOpenLock;
        _eStatisticsTypeArray[7] = eStatisticsType.eGetGoldStar;
        _eStatisticsTypeArray[8] = eStatisticsType.eCarEndLessMaxScores;
        _eStatisticsTypeArray[9] = eStatisticsType.eGunEndLessMaxScores;
    }

}
