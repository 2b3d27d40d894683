/*
 * Sets up one level button on a map page from the player's saved info for its index. A locked
 * level shows the lock icon and a greyed number. A level already cleared once swaps the normal
 * sprite for the pass sprite. Clicks on unlocked levels go to the owning MapItemCtr.
 */
using UnityEngine;

public class LevelItemCtr : MonoBehaviour {

    private UISprite _sprNormal;
    private UISprite _sprNoLock;
    private UISprite _sprPass;

    private UISprite _sprNum;
    private UISprite _sprNum1;

    private int _index;
    private UIButton _btnClick;
    private MapItemCtr _mapItem;
    private bool _isOpenLock;

    #region public method

    public void Init(MapItemCtr _MapItem ,int _Index) {
        _mapItem = _MapItem;
        _index = _Index;
        Init();
        _btnClick = GetComponent<UIButton>();
        // Each call to Init adds another delegate to onClick.
        _btnClick.onClick.Add(new EventDelegate(BtnClick));

        HeroMatchInfo _info = HeroEntity.Instance.dicNormalMatchInfo[_index];
        _isOpenLock = _info.IsOpenLock;
        _sprNoLock.enabled = !_isOpenLock;     //是否显示未开启的图标
        if (!_isOpenLock) {
            _sprNum.color = Color.gray;
            if (_sprNum1 != null) {
                _sprNum1.color = Color.gray;
            }
        }
        if (_info.IsFirstMatchOK) {
            _sprNormal.enabled = false;
        }
        _sprPass.enabled = _info.IsFirstMatchOK;
    }

    #endregion

    #region private method

    private void Init() {
        _sprNormal = transform.FindChild("SprNormal").GetComponent<UISprite>();
        _sprNoLock = transform.FindChild("SprNoLock").GetComponent<UISprite>();
        _sprPass = transform.FindChild("SprYes").GetComponent<UISprite>();
        _sprNum = transform.FindChild("SprNum").GetComponent<UISprite>();
        // SprNum1 is optional: if FindChild returns null, GetComponent throws and the catch only
        // logs. _sprNum1 stays null, which is why the colour code above checks it.
        try {
            _sprNum1 = transform.FindChild("SprNum1").GetComponent<UISprite>();
        }
        catch {
            Debug.LogWarning("没有啦");
        }
    }

    private void BtnClick() {
        // Unlock state is read once in Init, and clicks on locked levels do nothing.
        if (_isOpenLock) {
            _mapItem.BtnSelectLevel(_index);
        }
    }

    #endregion
}
