/// <summary>
/// One state of a level's state machine. GameStatusController makes one per eGameStatus, and the
/// callers compare them by reference.
/// </summary>
public class GameStatusItem
{
    public eGameStatus StatusType;

    public GameStatusItem(eGameStatus _StatusType)
    {
        StatusType = _StatusType;
    }
}
