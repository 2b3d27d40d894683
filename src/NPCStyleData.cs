/*
 * Models NPC style settings in three nested layers: a level group owns view groups, and each view
 * group owns entries pairing an NPC resource with a rate and a level. Both group constructors copy
 * the caller's list item by item into a fresh list. Later adds or removes on the caller's list
 * leave the stored list unchanged, but the entry objects are still shared.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneTheNPCStyleData
{
    public eNPCResName eNpcResName;
    public int Rate;
    public int Level;

    public OneTheNPCStyleData(eNPCResName _eNpcResName, int _Random, int _Level)
    {
        eNpcResName = _eNpcResName;
        // Rate takes the constructor argument named _Random.
        Rate = _Random;
        Level = _Level;
    }
}

public class OneGroupNPCStyleData
{
    public int TheGroupNPCNumber;
    public int ViewIndex;
    public List<OneTheNPCStyleData> OneTheNPCStyleDataList = new List<OneTheNPCStyleData>();

    public OneGroupNPCStyleData(int _TheGroupNPCNumber, int _ViewIndex, List<OneTheNPCStyleData> _OneTheNPCStyleDataList)
    {
        TheGroupNPCNumber = _TheGroupNPCNumber;
        ViewIndex = _ViewIndex;
        // Replaces the initializer's list; a null argument list throws in the foreach below.
        OneTheNPCStyleDataList = new List<OneTheNPCStyleData>();
        foreach (OneTheNPCStyleData _data in _OneTheNPCStyleDataList)
        {
            OneTheNPCStyleDataList.Add(_data);
        }
    }
}

public class AllGroupNPCStyleData
{
    public int TheLevelGroupNumber;
    public List<OneGroupNPCStyleData> OneGroupNPCStyleDataList = new List<OneGroupNPCStyleData>();

    public AllGroupNPCStyleData(int _TheLevelGroupNumber, List<OneGroupNPCStyleData> _OneGroupNPCStyleDataList)
    {
        TheLevelGroupNumber = _TheLevelGroupNumber;
        OneGroupNPCStyleDataList = new List<OneGroupNPCStyleData>();
        foreach (OneGroupNPCStyleData _data in _OneGroupNPCStyleDataList)
        {
            OneGroupNPCStyleDataList.Add(_data);
        }
    }
}
