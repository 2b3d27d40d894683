/*
 * Fills one row of the plot list from a MatchLevel and the hero's progress on that level. Awake
 * caches the row's labels and sprites through Init, and that must happen before SetLevelInfo. The
 * unlocked branch shows every part and tints the background white. The locked branch hides the
 * details, shows "Not Unlock" and tints it black.
 */
using UnityEngine;

public class PlotDayItem : MonoBehaviour
{

    private UISprite _iconSprite;

    private UILabel _desLabel;
    private UILabel _nameLabel;
    private UILabel _openLevelTimeLabel;

    private UILabel _titleDesLabel;
    private UILabel _titleNameLabel;
    private UISprite _bgSprite;
    private UISprite _plotBgSprite;

    /// <summary>
    /// The level type from the last SetLevelInfo call. It is also used to look up the hero's
    /// progress for this row.
    /// </summary>
    public eMatchLevelType MatchLevelType;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        _bgSprite = transform.GetComponent<UISprite>();
        _iconSprite = transform.FindChild("DayNumLabel/PlotBgSprite/PlotSprite").GetComponent<UISprite>();
        _plotBgSprite = transform.FindChild("DayNumLabel/PlotBgSprite").GetComponent<UISprite>();
        _titleDesLabel = transform.FindChild("PlotBriefLabel").GetComponent<UILabel>();
        _desLabel = transform.FindChild("PlotBriefLabel/Label").GetComponent<UILabel>();
        _nameLabel = transform.FindChild("OpenConditionsLabel/Label").GetComponent<UILabel>();
        _titleNameLabel = transform.FindChild("OpenConditionsLabel").GetComponent<UILabel>();
        _openLevelTimeLabel = transform.FindChild("DayNumLabel").GetComponent<UILabel>();
    }


    public void SetLevelInfo(int _Index,MatchLevel _MatchLevel,eMatchLevelType _MatchLevelType)
    {
        _iconSprite.spriteName = _MatchLevel.IconName;
        _desLabel.text = _MatchLevel.Desc;
        _nameLabel.text = _MatchLevel.Name;
        MatchLevelType = _MatchLevelType;

        // The index and type choose which HeroMatchInfo the hero returns, so the row's lock state
        // follows the caller's index.
        HeroMatchInfo _HeroMatchInfo = HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(_Index, MatchLevelType);

        if (_HeroMatchInfo.IsOpenLock)
        {
            // Unlocked rows show the unlock timer text. An empty timer is replaced by "Unlock".
            _openLevelTimeLabel.text = _HeroMatchInfo.OpenLevelTimer;
            if (_HeroMatchInfo.OpenLevelTimer == string.Empty)
            {
                _openLevelTimeLabel.text = "Unlock";
            }
            // Every part is switched back on here, so a row that was shown locked before can be
            // refilled as unlocked.
            _desLabel.enabled = true;
            _nameLabel.enabled = true;
            _iconSprite.enabled = true;
            _plotBgSprite.enabled = true;
            _titleNameLabel.enabled = true;
            _titleDesLabel.enabled = true;
            _openLevelTimeLabel.enabled = true;
            _bgSprite.color = Color.white;
        }
        else
        {
            
            // The day label stays visible on locked rows. The brief, conditions, icon and its
            // background are hidden.
            _openLevelTimeLabel.text = "Not Unlock";

            _desLabel.enabled = false;
            _nameLabel.enabled = false;
            _iconSprite.enabled = false;
            _plotBgSprite.enabled = false;
            _titleNameLabel.enabled = false;
            _titleDesLabel.enabled = false;
            _bgSprite.color = Color.black;
        }
    }




}
