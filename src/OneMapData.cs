/// <summary>
/// Level id, plus the description and icon names that MapItemCtr reads from the first entry.
/// </summary>
public class OneMapData {

    public int Id;
    public string DesName;
    public string IconName;

    public OneMapData(int _Id, string _DesName, string _IconName) {
        Id = _Id;
        DesName = _DesName;
        IconName = _IconName;
    }
}
