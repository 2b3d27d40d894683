/*
 * Shows one shop prop with its icon, name, description, count and price, and handles its single
 * buy-or-use button. UpdateInfo must run first, because it stores the PropEntity that the click
 * handler, UpdateIcon and UpdatePropNum read. A click either buys one with coins or toggles the
 * prop's selection. Then the button sprite is refreshed and a short effect flashes. Child widgets
 * are looked up through properties on every access, not cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropItem : MonoBehaviour
{
    public bool IsSuitItem = false;//是否是配件

    private EventDelegate _buyOrUseDel;

    private GameObject _effect;

    private PropEntity _mypropEntity;

    //特效持续时间
    private float _timer = 5;

    //_propIconSprite
    public UISprite _propIconSprite
    {
        // Every read performs a new transform.Find, so callers that repeat an access pay for a
        // fresh lookup each time.
        get { return transform.Find("PropIconSprite").GetComponent<UISprite>(); }
        set { _propIconSprite = value; }
    }

    //_propNameLabel
    public UILabel _propNameLabel
    {
        get
        {
            return transform.Find("PropNameLabel").GetComponent<UILabel>();
        }
        set
        {
            _propNameLabel = value;
        }
    }
    //_propDesLabel
    public UILabel _propDesLabel
    {
        get
        {
            return transform.Find("PropDesLabel").GetComponent<UILabel>();
        }
        set { _propDesLabel = value; }
    }

    //_propNumLabel
    public UILabel _propNumLabel
    {
        get
        {
            return transform.Find("NumBG/PropNumLabel").GetComponent<UILabel>();
        }
        set
        {
            _propNumLabel = value;
        }
    }

    //_propPriceLabel
    public UILabel _propPriceLabel
    {
        get
        {
            return transform.Find("PropPriceLabel").GetComponent<UILabel>();
        }
        set
        {
            _propPriceLabel = value;
        }
    }


    //_buyOrUseBtn
    public UIButton _buyOrUseBtn
    {
        get
        {
            return transform.Find("BuyOrUseBtn").GetComponent<UIButton>();
        }
        set
        {
            _buyOrUseBtn = value;
        }
    }

    //_buyOrUseSprite
    public UISprite _buyOrUseSprite
    {
        get
        {
            return transform.Find("BuyOrUseBtn").GetComponent<UISprite>();
        }
    }

    //_bgSprite
    public UISprite _bgSprite
    {
        get { return GetComponent<UISprite>(); }
    }

    //_isSuitWidget
    public UIWidget _isSuitWidget
    {
        get
        {
            return transform.FindChild("PropVeryWidget").GetComponent<UIWidget>();
        }
    }

    void Start()
    {
        _buyOrUseDel = new EventDelegate(this, "BuyOrUseOnClickMethod");
        _buyOrUseBtn.onClick.Add(_buyOrUseDel);

        // The effect object sits under the button. It starts hidden and is only flashed by
        // ShowTheParticle.
        _effect = _buyOrUseBtn.transform.FindChild("Sprite/EFX_EffectOpen").gameObject;
        _effect.SetActive(false);
    }

    private void BuyOrUseOnClickMethod()
    {
        // For the money, score and HP props, a count of zero or less means buy, and otherwise the
        // click toggles selection. Every other prop is always bought.
        if (_mypropEntity.ePropName == ePropName.eAddMoney ||
            _mypropEntity.ePropName == ePropName.eAddScores ||
            _mypropEntity.ePropName == ePropName.eAddHp
            )
        {
            if (_mypropEntity.Count <= 0)
            {
                BuyOnClickMethod();
            }
            else
            {
                UseOnClickMethod();
            }
        }
        else
        {
            BuyOnClickMethod();
        }

        UpdateIcon();



        // The effect stays visible for 0.5 seconds after each click, whether the buy succeeded or
        // not.
        ShowTheParticle(_effect.transform, 0.5f);
    }

    //购买 
    private void BuyOnClickMethod()
    {

        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/get"]);
        // Buys exactly one. eLostCause.None marks success, and any other cause is reported as
        // lacking gold coins.
        PayPropArgs _PayPropArgs = PaySingleton.Instance.UseCoinBuyProp(_mypropEntity, 1);

        if (_PayPropArgs._eLostCause == eLostCause.None)
        {
            InfoSingleton.Instance.Add("Congratulations, you've got:" + _mypropEntity.Name + "*" + 1);
        }
        else
        {
            InfoSingleton.Instance.Add("Fail:Lack of gold Coins");
        }

        // The row is refreshed from the entity after every purchase attempt, so a changed count
        // shows at once.
        UpdateInfo(_mypropEntity);
    }
    //使用
    private void UseOnClickMethod()
    {


        // Selection works as a toggle on MySelectPropDic, keyed by the prop's ePropName.
        if (HeroEntity.Instance.MySelectPropDic.ContainsKey(_mypropEntity.ePropName))
        {
            HeroEntity.Instance.RemoveSelectProp(_mypropEntity);
        }
        else
        {
            HeroEntity.Instance.AddSelectProp(_mypropEntity);
        }

        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
    }

    //背击掉的子弹道具的数量
    public void UpdatePropNum()
    {
        // Shows the raw Count. It does not apply the back-shot division used in UpdateInfo.
        _propNumLabel.text = _mypropEntity.Count.ToString();
    }

    public void UpdateInfo(PropEntity _PropEntity)
    {
        _mypropEntity = _PropEntity;
        _propIconSprite.spriteName = _PropEntity.IconName;
        _propNameLabel.text = _PropEntity.Name;
        _propDesLabel.text = _PropEntity.Desc;
        _propNumLabel.text = _PropEntity.Count.ToString();
        _propPriceLabel.text = _PropEntity.GoldCoinPrice.ToString();

        // Both branches hide the suit widget and set the same background sprite.
        if (IsSuitItem)
        {

            _isSuitWidget.gameObject.SetActive(false);
            _bgSprite.spriteName = "道具 底";
        }
        else
        {
            _isSuitWidget.gameObject.SetActive(false);
            _bgSprite.spriteName = "道具 底";
        }

        UpdateIcon();

        if (_PropEntity.ePropName == ePropName.eAddBackShootBullet)
        {
            // For back-shoot bullets the count label is overwritten with BackShotCount divided by
            // BulletNum, e.g. 30 shots at 10 per bullet shows 3.
            _propNumLabel.text = (HeroEntity.Instance.BackShotCount / _mypropEntity.BulletNum).ToString();
        }
    }

    //更新道具icon
    private void UpdateIcon()
    {
        // The three consumable props at zero count get the same sprite and white color as the
        // always-buy props. When they have stock, they get the other sprite, tinted gray while
        // selected and white otherwise.
        if (_mypropEntity.ePropName == ePropName.eAddScores ||
            _mypropEntity.ePropName == ePropName.eAddMoney ||
            _mypropEntity.ePropName == ePropName.eAddHp
            )
        {
            if (_mypropEntity.Count <= 0)
            {
                SetUseOrBuyBtnSprite("末日UI-道具-05获得", Color.white);
            }
            else if (HeroEntity.Instance.MySelectPropDic.ContainsKey(_mypropEntity.ePropName))
            {
                SetUseOrBuyBtnSprite("末日UI-道具-05使用", Color.gray);
            }
            else
            {
                SetUseOrBuyBtnSprite("末日UI-道具-05使用", Color.white);
            }
        }
        else
        {
            SetUseOrBuyBtnSprite("末日UI-道具-05获得", Color.white);
        }
    }

    //显示特效
    private void ShowTheParticle(Transform _Tra, float _Timer)
    {
        _Tra.gameObject.SetActive(true);
        _timer = _Timer;
        // Started by name, so the coroutine is looked up by the string "RealHideParticle".
        StartCoroutine("RealHideParticle", _Tra);
    }

    IEnumerator RealHideParticle(Transform _Tra)
    {
        // The wait reads _timer when the coroutine starts, which is right after ShowTheParticle
        // has set it.
        yield return new WaitForSeconds(_timer);
        _Tra.gameObject.SetActive(false);
    }

    //设置按键按下之前的图片
    private void SetUseOrBuyBtnSprite(string _IconName, Color _Color)
    {
        // Every state sprite and state color is set to the same values, so the button looks
        // identical when normal, hovered, pressed or disabled.
        _buyOrUseBtn.normalSprite = _IconName;

        _buyOrUseBtn.hoverSprite = _IconName;

        _buyOrUseBtn.disabledSprite = _IconName;

        _buyOrUseBtn.pressedSprite = _IconName;

        _buyOrUseBtn.disabledColor = _Color;

        _buyOrUseBtn.pressed = _Color;

        _buyOrUseBtn.hover = _Color;

        _buyOrUseBtn.defaultColor = _Color;
    }
}
