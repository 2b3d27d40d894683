/*
 * Groups match levels by scene name for map selection. Init replaces DicMapData and creates a list
 * the first time each SceneName appears. It then appends one OneMapData per level, built from the
 * level's key, Plot2Desc and IconName.
 */
using System.Collections.Generic;

public class MapSelectDataCtr
{
    public MapSelectDataCtr() { }
    private static MapSelectDataCtr _instance = null;

    /// <summary>
    /// Stays null until Init runs; each list keeps the order in which the source dictionary
    /// enumerated its levels.
    /// </summary>
    public Dictionary<string, List<OneMapData> > DicMapData { get; private set; }


    public static MapSelectDataCtr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MapSelectDataCtr();
            }
            return _instance;
        }
    }

    public void Init(Dictionary<int, MatchLevel> _Dic)
    {
        DicMapData = new Dictionary<string, List<OneMapData>>();
        string _Name = string.Empty;

        foreach (KeyValuePair<int, MatchLevel> _Info in _Dic) 
        {
            _Name = _Info.Value.SceneName;
            if (!DicMapData.ContainsKey(_Name)) 
            {
                DicMapData.Add(_Name, new List<OneMapData>());
            }
            DicMapData[_Name].Add(new OneMapData(_Info.Key, _Info.Value.Plot2Desc, _Info.Value.IconName));        
        }
    }
}
