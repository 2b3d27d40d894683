using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The prop card before a match (prefab "UI/BeforeInGame/PropSelectWidget"), reached from the level
/// select or the endless buttons once GameManager holds the selected match. One PropItem per prop
/// of the player: buy one, or pick an owned one to take into the match. Start enters the match
/// (an endless run starts its mode's cooldown clock); back returns to where the match was chosen;
/// the shop button opens the prop shop, and closing it refreshes the counts (UpdatePropNum).
/// </summary>
public class PropSelectWidget : MonoBehaviour
{
    public static PropSelectWidget Instance;

    private UIGrid _grid;
    private UILabel _levelNameLabel;
    private UILabel _levelDesLabel;
    private UISprite _levelIconSprite;
    private List<PropItem> _propItemList = new List<PropItem>();

    private void Awake()
    {
        Instance = this;
        _grid = transform.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
        _levelNameLabel = transform.FindChild("LevelNameLabel").GetComponent<UILabel>();
        _levelDesLabel = transform.FindChild("LevelDesLabel").GetComponent<UILabel>();
        _levelIconSprite = transform.FindChild("LevelIconSprite").GetComponent<UISprite>();

        transform.FindChild("StartBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "StartOnClick"));
        transform.FindChild("BackBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "BackOnClick"));
        transform.FindChild("ShopBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "ShopOnClick"));
    }

    private void Start()
    {
        SDKManager.Instance.LoadAdmob(eAdMobType.PropSelectBack);

        MatchLevel tempMatch = GameManager.Instance.SelectedMatch;
        _levelNameLabel.text = tempMatch.Name;
        _levelDesLabel.text = tempMatch.Desc;
        _levelIconSprite.spriteName = tempMatch.IconName;

        GameObject tempPrefeb = Resources.Load("UI/BeforeInGame/PropSelect/PropItem") as GameObject;
        foreach (PropEntity tempProp in HeroEntity.Instance.MyPropList)
        {
            PropItem tempItem = NGUITools.AddChild(_grid.gameObject, tempPrefeb).GetComponent<PropItem>();
            // Named after its prop, so each card has a path of its own.
            tempItem.gameObject.name = "PropItem_" + tempProp.ePropName;
            tempItem.UpdateInfo(tempProp);
            _grid.AddChild(tempItem.transform);
            _propItemList.Add(tempItem);
        }
    }

    /// <summary>
    /// Shows every card again from the player's props (counts and picked marks).
    /// </summary>
    public void UpdatePropNum()
    {
        for (int i = 0; i < _propItemList.Count; i++)
        {
            _propItemList[i].UpdateInfo(HeroEntity.Instance.MyPropList[i]);
        }
    }

    private void StartOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        GameManager tempGM = GameManager.Instance;
        if (tempGM.SelectedMatchLevelType == eMatchLevelType.CarEndLess || tempGM.SelectedMatchLevelType == eMatchLevelType.GunEndLess)
        {
            GameTimeCoolSingleton.Instance.StartGameTimeCd(tempGM.SelectedMatchLevelType, DateTime.Now);
        }
        tempGM.StartMatchLevel(tempGM.SelectedMatchLevel, tempGM.SelectedMatchLevelType, tempGM.SelectedMatch);
    }

    /// <summary>
    /// A story level goes back to the level select, an endless run to the garage.
    /// </summary>
    private void BackOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        SDKManager.Instance.ShowAdMob(eAdMobType.PropSelectBack);
        if (GameManager.Instance.SelectedMatchLevelType == eMatchLevelType.Normal)
        {
            BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/MapSelectWidget", false);
        }
        else
        {
            BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/CarParkWidget", true);
        }
    }

    private void ShopOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.PropShop, eDiammonOrGoldLimit.None, true);
    }
}
