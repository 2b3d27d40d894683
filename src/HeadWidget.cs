/*
 * Shows and edits the player's profile in the head tab: name, level, honour title and head icon.
 * Awake caches the child widgets and sends name submits to ChangeName. Start fills every field
 * through UpdateInfo. ChangeHeadIco moves the selection mark between head buttons, writes the
 * chosen sprite to HeroEntity and to the shared HeadIcon sprite, and refreshes TopWidget when one
 * exists.
 */
using UnityEngine;

public class HeadWidget : MonoBehaviour
{
    private UIInput _uiInputLabel;
    /// <summary>
    /// PlayerFileWidget sets this right after it instantiates the widget, before Start runs
    /// UpdateInfo. It points at the tab button's icon, so changing the head also changes that
    /// button.
    /// </summary>
    public UISprite HeadIcon;

    UILabel _levelLabel;
    UILabel _honourLabel;
    /// <summary>
    /// Together with _preSelectHeadBtn, this tracks which button shows its CurrentHeadIcon mark, so
    /// that only the newest selection stays marked.
    /// </summary>
    private HeadIconBtn _currentSelectHeadBtn;
    private HeadIconBtn _preSelectHeadBtn;
    void Awake()
    {
        _uiInputLabel = transform.Find("NameInput").GetComponent<UIInput>();

        _levelLabel = transform.Find("HonourSprite/LevelLabel").GetComponent<UILabel>();
        _honourLabel = transform.Find("HonourSprite/RealHonourLabel").GetComponent<UILabel>();

        // Pressing submit in the name input calls ChangeName by method name, so renaming that
        // method breaks this hook without a compile error.
        _uiInputLabel.onSubmit.Add(new EventDelegate(this, "ChangeName"));
    }

    // Use this for initialization
    void Start()
    {
        UpdateInfo();
    }

    void OnDestroy()
    {
       
    }

    public void ChangeName()
    {
        // A rejected name is undone by copying the stored name back into the input, which keeps
        // the field and HeroEntity in step.
        if (DorraNexToolSingleton.Instance.CheckIsCanUse(_uiInputLabel.value))
        {
            HeroEntity.Instance.Name = _uiInputLabel.value;          
        }
        else
        {
            _uiInputLabel.value = HeroEntity.Instance.Name;
        }

        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
    }

    public void UpdateInfo()
    {
        _uiInputLabel.value = HeroEntity.Instance.Name;

        // 更新等级
        _levelLabel.text = "Lv:"+ HeroEntity.Instance.Level;

        // An empty title falls back to the first entry of PlayerOtherNameList, so that list must
        // hold at least one entry.
        if (HeroEntity.Instance.OtherName == string.Empty)
        {
            _honourLabel.text = GameSingleton.Instance.PlayerOtherNameList[0];
        }
        else
        {
            _honourLabel.text = HeroEntity.Instance.OtherName;
        }

        if (_currentSelectHeadBtn != null)
        {
            ChangeHeadIco(_currentSelectHeadBtn);
        }

        // This runs after the selected button is reapplied, so a stored HeadPic decides the sprite
        // that is finally shown.
        if (HeroEntity.Instance.HeadPic != string.Empty)
        {
            HeadIcon.spriteName = HeroEntity.Instance.HeadPic;
        }
    }

    public void ChangeHeadIco(HeadIconBtn _Btn)
    {
        HeadIcon.spriteName = _Btn.HeadIconSprite.spriteName;
        HeroEntity.Instance.HeadPic = _Btn.HeadIconSprite.spriteName;
        _currentSelectHeadBtn = _Btn;
        _currentSelectHeadBtn.CurrentHeadIcon.gameObject.SetActive(true);

        // The previous mark is hidden only when it belongs to a different button; clicking the
        // same button again keeps its mark on.
        if (_preSelectHeadBtn!= null && _preSelectHeadBtn != _currentSelectHeadBtn)
        {
            _preSelectHeadBtn.CurrentHeadIcon.gameObject.SetActive(false);
        }

        _preSelectHeadBtn = _currentSelectHeadBtn;

        if (TopWidget.Instance!=null)
        {
            TopWidget.Instance.UpdateHeroHeadIcon();
        }
    }


}
