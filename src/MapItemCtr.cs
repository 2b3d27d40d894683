/*
 * Fills one map page. The icon and description come from the first data entry. Each child
 * LevelItemCtr gets the Id of the entry at the same position, children beyond the data are hidden,
 * and level selection is passed on to MapSelectUICtr.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapItemCtr : MonoBehaviour {

    [SerializeField]
    private UISprite _sceneIcon;

    [SerializeField]
    private UILabel _labDes;


    private LevelItemCtr[] _levelItemArray;
    private MapSelectUICtr _selectUI;

    #region public method

    public void Init(MapSelectUICtr _SelectUI ,List<OneMapData> _DataList) {
        _selectUI = _SelectUI;
        // _DataList must hold at least one entry, since index 0 is read here.
        _sceneIcon.spriteName = _DataList[0].IconName;


        _labDes.text = _DataList[0].DesName;
        Init();
        // Takes the smaller count: 10 child buttons and 8 entries initialize 8 buttons and hide
        // the last 2.
        int _levelCount = _levelItemArray.Length < _DataList.Count ? _levelItemArray.Length : _DataList.Count;

        for (int i = 0; i < _levelCount; i++) {
            _levelItemArray[i].Init(this, _DataList[i].Id);
        }

        //假如配置表没有table这么后，则不显示school啦
        if (_levelCount < _levelItemArray.Length) {
            for (int j = _levelCount; j < _levelItemArray.Length; j++) {
                _levelItemArray[j].gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region private method

    private void Init() {
        // Buttons are taken in GetComponentsInChildren order, which decides which entry each one
        // shows.
        _levelItemArray = GetComponentsInChildren<LevelItemCtr>();
    }

    public void BtnSelectLevel(int _Index) {
        _selectUI.BtnStartLevel(_Index);
    }

    #endregion
}
