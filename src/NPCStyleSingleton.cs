using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gun-mode NPC waves: one set per normal level (key = level), picked by the level's gun play
/// mode, and key 200 for endless shooting. Views change only 1 to 2 between groups, the one camera
/// path every gun map has.
/// </summary>
public class NPCStyleSingleton
{
    public static readonly NPCStyleSingleton Instance = new NPCStyleSingleton();

    public Dictionary<int, AllGroupNPCStyleData> NpcInstantiateTyleDic = new Dictionary<int, AllGroupNPCStyleData>();

    private NPCStyleSingleton()
    {
        Init();
    }

    private void Init()
    {
        foreach (KeyValuePair<int, MatchLevel> _level in GameSingleton.Instance.dicNormalMatchChapter)
        {
            // The NPCs grow one level every ten days.
            int _npcLevel = 1 + _level.Key / 10;
            eMatchPlayMode _mode = GunCurrentData.GetPlayMode(_level.Value, _level.Value.PlayType);
            NpcInstantiateTyleDic.Add(_level.Key, GetLevelStyle(_mode, _npcLevel));
        }

        // Endless: -1 groups; the last group repeats for ever, and the view is chosen at random.
        NpcInstantiateTyleDic.Add(200, new AllGroupNPCStyleData(-1, new List<OneGroupNPCStyleData>()
        {
            Group(3, 1, 1, "JMS_A_01:80,JMS_A_05:20"),
            Group(4, 1, 1, "JMS_A_01:50,JMS_A_05:25,JMS_A_06:25"),
            Group(5, 1, 2, "JMS_A_01:40,JMS_A_03:20,JMS_A_04:20,JMS_A_09:20"),
        }));
    }

    private AllGroupNPCStyleData GetLevelStyle(eMatchPlayMode _Mode, int _Level)
    {
        List<OneGroupNPCStyleData> _groups = new List<OneGroupNPCStyleData>();
        switch (_Mode)
        {
            case eMatchPlayMode.Rescue:
                // Exactly two survivors come, the number MatchLevel.RescueNPCCount asks for.
                _groups.Add(Group(3, 1, _Level, "JMS_A_01:100"));
                _groups.Add(Group(2, 1, _Level, "JMS_A_07:100"));
                _groups.Add(Group(4, 2, _Level, "JMS_A_01:60,JMS_A_05:40"));
                break;
            case eMatchPlayMode.Live:
                _groups.Add(Group(4, 1, _Level, "JMS_A_01:80,JMS_A_05:20"));
                _groups.Add(Group(4, 2, _Level, "JMS_A_01:50,JMS_A_06:25,JMS_A_04:25"));
                _groups.Add(Group(6, 2, _Level, "JMS_A_01:40,JMS_A_03:20,JMS_A_05:20,JMS_A_09:20"));
                break;
            default:
                // Kill: 14 NPCs, more than any level's KillNPCCount.
                _groups.Add(Group(3, 1, _Level, "JMS_A_01:70,JMS_A_05:30"));
                _groups.Add(Group(3, 1, _Level, "JMS_A_01:50,JMS_A_06:30,JMS_A_03:20"));
                _groups.Add(Group(4, 2, _Level, "JMS_A_01:40,JMS_A_04:20,JMS_A_05:20,JMS_A_09:20"));
                _groups.Add(Group(4, 2, _Level, "JMS_A_01:40,JMS_A_03:20,JMS_A_06:20,JMS_A_10:20"));
                break;
        }
        return new AllGroupNPCStyleData(_groups.Count, _groups);
    }

    /// <summary>
    /// A group of _NPCCount NPCs at view _ViewIndex; _Rates lists "name:percent" pairs.
    /// </summary>
    private static OneGroupNPCStyleData Group(int _NPCCount, int _ViewIndex, int _Level, string _Rates)
    {
        List<OneTheNPCStyleData> _list = new List<OneTheNPCStyleData>();
        foreach (string _item in _Rates.Split(','))
        {
            string[] _pair = _item.Split(':');
            _list.Add(new OneTheNPCStyleData((eNPCResName)System.Enum.Parse(typeof(eNPCResName), _pair[0]), int.Parse(_pair[1]), _Level));
        }
        return new OneGroupNPCStyleData(_NPCCount, _ViewIndex, _list);
    }
}
