/*
 * Builds the scrollable plot list. Init caches the grid, scroll bar and fade tween, then fills the
 * grid with one PlotDayItem per level index. After that it resets the scroll to the top and fades
 * the list in.
 */
using UnityEngine;

public class PlotWidget : MonoBehaviour
{
    private UIGrid _grid;
    private UIScrollBar _scrollBar;

    private TweenAlpha _alphaTween;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        _grid = transform.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
        _scrollBar = transform.FindChild("ScrollBar").GetComponent<UIScrollBar>();
        _alphaTween = GetComponent<TweenAlpha>();


        LoadAllDayItemNeedData();
    }


    void LoadAllDayItemNeedData()
    {
        // Ranges are half-open. The first call loads indices 1–8, the second 9–19 (end 8+10+2=20),
        // and the third 20–30 (end 8+10+12+1=31).
        int firstChapter = 8;
        int secondChapter = 10;
        int thirdChaper = 12;

        //普通
        LoadTheDayItemNeedData(1,firstChapter + 1);
        LoadTheDayItemNeedData(firstChapter + 1, firstChapter + secondChapter + 2);
        LoadTheDayItemNeedData(firstChapter + secondChapter + 2, firstChapter + secondChapter + thirdChaper + 1);

        //限时：去掉特殊
        LoadTheDayItemNeedData(1, 3 + 1);
        LoadTheDayItemNeedData(3 + 1, 6 + 1);
        LoadTheDayItemNeedData(6 + 1, 9 + 1);

        _scrollBar.value = 0;

        PlayAnim();
    }

    public void PlayAnim()
    {
        _alphaTween.PlayForward();
    }

    void LoadTheDayItemNeedData(int first ,int end)
    {
        GameObject prefab = Resources.Load("UI/BeforeInGame/PlayerFile/PlotDayItem") as GameObject;
        // Each index must be a key of dicNormalMatchChapter, or the lookup throws. Every item is
        // parented to the grid and registered with it for layout.
        for (int i = first; i <end; i++)
        {
            //创建第i天
            GameObject dayItemGo = NGUITools.AddChild(_grid.gameObject, prefab);
            _grid.AddChild(dayItemGo.transform);

            PlotDayItem _PlotDayItem = dayItemGo.GetComponent<PlotDayItem>();

            //设置_PlotDayItem
            MatchLevel _MatchLevel = GameSingleton.Instance.dicNormalMatchChapter[i];
            _PlotDayItem.SetLevelInfo(i,_MatchLevel,eMatchLevelType.Normal); 
        }
    }




}
