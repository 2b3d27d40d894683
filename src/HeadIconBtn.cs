using UnityEngine;

/// <summary>
/// One portrait to pick in the player file's head tab: its own sprite is the portrait and the
/// child "CurrentHeadIcon" the highlight of the one in use. A tap makes it the player's portrait
/// (HeadWidget.ChangeHeadIco, which sets HeroEntity.HeadPic).
/// </summary>
public class HeadIconBtn : MonoBehaviour
{
    public UISprite HeadIconSprite;
    public UISprite CurrentHeadIcon;

    private HeadWidget _headWidget;

    private void Awake()
    {
        HeadIconSprite = GetComponent<UISprite>();
        CurrentHeadIcon = transform.FindChild("CurrentHeadIcon").GetComponent<UISprite>();
        GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "HeadIconOnClick"));
    }

    private void Start()
    {
        for (Transform tempTra = transform.parent; tempTra != null && _headWidget == null; tempTra = tempTra.parent)
        {
            _headWidget = tempTra.GetComponent<HeadWidget>();
        }

        // The portrait in use shows its highlight from the start.
        CurrentHeadIcon.gameObject.SetActive(false);
        if (HeroEntity.Instance.HeadPic == HeadIconSprite.spriteName)
        {
            _headWidget.ChangeHeadIco(this);
        }
    }

    private void HeadIconOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        _headWidget.ChangeHeadIco(this);
    }
}
