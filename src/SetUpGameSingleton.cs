/*
 * SetUpGameSingleton holds game settings in a lazily created singleton backed by PlayerPrefs. Get
 * loads every setting with defaults, and each property setter except IsUseTouch writes all
 * settings through Save. The constructor's Init does nothing, so fields keep their initializer
 * values until Get is called.
 */
using UnityEngine;

public class SetUpGameSingleton
{

    private bool _isBtnController;
    private bool _isNearView;
    private bool _isOpenSoundEffect;
    private bool _isOpenSoundMisic;

    private bool _isUseTouch;

    private float _touchHorizontalPower = 1;
    /// <summary>
    /// Public field: assigning it directly skips Save, unlike the TouchVerticalPower setter.
    /// </summary>
    public float _touchVerticalPower = 1;
    private bool _isEasyTouchController = true;

    /// <summary>
    /// Holder class whose static field is created once by the CLR, the first time Instance reads
    /// it.
    /// </summary>
    private class SetUpGameGetSingleton
    {
        static internal readonly SetUpGameSingleton ins = new SetUpGameSingleton();
    }


    private SetUpGameSingleton()
    {
        Init();
    }

    public static SetUpGameSingleton Instance
    {
        get
        {
            return SetUpGameGetSingleton.ins;
        }
    }

    private void Init()
    {

    }

    public float TouchHorizontalPower
    {
        get
        {
            return _touchHorizontalPower;
        }
        set
        {
            _touchHorizontalPower = value;
            Save();
        }
    }

    public float TouchVerticalPower
    {
        get
        {
            return _touchVerticalPower;
        }
        set
        {
            _touchVerticalPower = value;
            Save();
        }
    }
    /// <summary>
    /// Returns the stored value only while touch input is in use; otherwise it returns false,
    /// whatever was saved.
    /// </summary>
    public bool IsEasyTouchController
    {
        get
        {
            if (IsUseTouch)
            {
                return _isEasyTouchController;
            }
            return false;
        }
        set
        {
            _isEasyTouchController = value;
            Save();
        }
    }

    public bool IsBtnController
    {
        get
        {
            return _isBtnController;
        }
        set
        {
            _isBtnController = value;
            Save();
        }
    }
    public bool IsNearView
    {
        get
        {
            return _isNearView;
        }
        set
        {
            _isNearView = value;
            Save();
        }
    }
    public bool IsOpenSoundEffect
    {
        get
        {
            return _isOpenSoundEffect;
        }
        set
        {
            _isOpenSoundEffect = value;
            if (value)
            {
                // Sets NGUI's global sound volume to 1 or 0. Get only loads the flag and does not
                // apply this volume.
                NGUITools.soundVolume = 1;
            }
            else
            {
                NGUITools.soundVolume = 0;
            }
            Save();
        }
    }
    public bool IsOpenSoundMisic
    {
        get
        {
            return _isOpenSoundMisic;
        }
        set
        {
            _isOpenSoundMisic = value;
            Save();
        }
    }

    /// <summary>
    /// Defaults when a key is missing: button control, sound effects, music and easy touch on; near
    /// view and touch input off; both touch powers 1.
    /// </summary>
    public void Get()
    {
        _isBtnController = PlayerPrefs.GetInt("Key_SetUp_IsBtnController", 1) == 1;
        _isNearView = PlayerPrefs.GetInt("Key_SetUp_IsNearView", 0) == 1;
        _isOpenSoundEffect = PlayerPrefs.GetInt("Key_SetUp_IsOpenEffect", 1) == 1;
        _isOpenSoundMisic = PlayerPrefs.GetInt("Key_SetUp_IsOpenMusic", 1) == 1;
        _isEasyTouchController = PlayerPrefs.GetInt("Key_SetUp_IsEasyTouchController", 1) == 1;
        _touchVerticalPower = PlayerPrefs.GetFloat("Key_SetUp_TouchVerticalPower", 1);
        _touchHorizontalPower = PlayerPrefs.GetFloat("Key_SetUp_TouchHorizontalPower", 1);
        _isUseTouch = PlayerPrefs.GetInt("Key_SetUp_IsUseTouch", 0) == 1;
    }

    /// <summary>
    /// Writes all eight keys on every call, whichever setting changed.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("Key_SetUp_IsBtnController", this._isBtnController ? 1 : 0);
        PlayerPrefs.SetInt("Key_SetUp_IsNearView", this._isNearView ? 1 : 0);
        PlayerPrefs.SetInt("Key_SetUp_IsOpenEffect", this._isOpenSoundEffect ? 1 : 0);
        PlayerPrefs.SetInt("Key_SetUp_IsOpenMusic", this._isOpenSoundMisic ? 1 : 0);
        PlayerPrefs.SetInt("Key_SetUp_IsEasyTouchController", _isEasyTouchController ? 1 : 0);
        PlayerPrefs.SetInt("Key_SetUp_IsUseTouch", _isUseTouch ? 1 : 0);

        PlayerPrefs.SetFloat("Key_SetUp_TouchHorizontalPower", _touchHorizontalPower);
        PlayerPrefs.SetFloat("Key_SetUp_TouchVerticalPower", _touchVerticalPower);
    }

    /// <summary>
    /// The setter does not persist; IsUseTouchModeMethod sets this value and then calls Save.
    /// </summary>
    public bool IsUseTouch
    {
        get
        {
            return _isUseTouch;
        }
        set
        {
            _isUseTouch = value;
        }
    }

    public void IsUseTouchModeMethod(bool _IsUseTouch)
    {
        IsUseTouch = _IsUseTouch;
        Save();
    }
}
