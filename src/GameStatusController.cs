using System;

/// <summary>
/// A level's state machine, made by each mode's controller. GmStatusItem holds one item per
/// eGameStatus in the enum's order: 0 Idle, 1 Gaming, 2 Paused, 3 Over, 4 HeroDie. A change is
/// synchronous: the old state's leave event gets the new item, then the new state's enter event gets
/// the old one.
/// </summary>
public class GameStatusController
{
    public event EventHandler<GameStatusItem> OnEnter_GmStatusIdle;
    public event EventHandler<GameStatusItem> OnLeave_GmStatusIdle;
    public event EventHandler<GameStatusItem> OnEnter_GmStatusGaming;
    public event EventHandler<GameStatusItem> OnLeave_GmStatusGaming;
    public event EventHandler<GameStatusItem> OnEnter_GmStatusPaused;
    public event EventHandler<GameStatusItem> OnLeave_GmStatusPaused;
    public event EventHandler<GameStatusItem> OnEnter_GmStatusOver;
    public event EventHandler<GameStatusItem> OnLeave_GmStatusOver;
    public event EventHandler<GameStatusItem> OnEnter_GmStatusHeroDie;
    public event EventHandler<GameStatusItem> OnLeave_GmStatusHeroDie;

    public GameStatusItem[] GmStatusItem;
    public GameStatusItem CurrentStatus;

    public GameStatusController()
    {
        eGameStatus[] tempTypes = (eGameStatus[])Enum.GetValues(typeof(eGameStatus));
        GmStatusItem = new GameStatusItem[tempTypes.Length];
        for (int i = 0; i < tempTypes.Length; i++)
        {
            GmStatusItem[(int)tempTypes[i]] = new GameStatusItem(tempTypes[i]);
        }
    }

    /// <summary>
    /// Called once the handlers are attached: enters Idle. There is no state before it, so the
    /// enter event gets the Idle item itself.
    /// </summary>
    public void SetOK()
    {
        CurrentStatus = GmStatusItem[(int)eGameStatus.Idle];
        Raise(true, CurrentStatus, CurrentStatus);
    }

    public void ChangeGameStatus(GameStatusItem _To)
    {
        GameStatusItem tempFrom = CurrentStatus;
        Raise(false, tempFrom, _To);
        CurrentStatus = _To;
        Raise(true, _To, tempFrom);
    }

    /// <summary>
    /// Raises the enter or leave event of _State, passing _Other.
    /// </summary>
    private void Raise(bool _IsEnter, GameStatusItem _State, GameStatusItem _Other)
    {
        EventHandler<GameStatusItem> tempHandler = null;
        switch (_State.StatusType)
        {
            case eGameStatus.Idle:
                tempHandler = _IsEnter ? OnEnter_GmStatusIdle : OnLeave_GmStatusIdle;
                break;
            case eGameStatus.Gaming:
                tempHandler = _IsEnter ? OnEnter_GmStatusGaming : OnLeave_GmStatusGaming;
                break;
            case eGameStatus.Paused:
                tempHandler = _IsEnter ? OnEnter_GmStatusPaused : OnLeave_GmStatusPaused;
                break;
            case eGameStatus.Over:
                tempHandler = _IsEnter ? OnEnter_GmStatusOver : OnLeave_GmStatusOver;
                break;
            case eGameStatus.HeroDie:
                tempHandler = _IsEnter ? OnEnter_GmStatusHeroDie : OnLeave_GmStatusHeroDie;
                break;
        }
        if (tempHandler != null)
        {
            tempHandler(this, _Other);
        }
    }
}
