using UnityEngine;

/// <summary>
/// The menu's home page (prefab UI/BeforeInGame/HomePageWidget). Its start button opens the garage
/// the way the garage's back button opens the home page (CarParkWidget.ComeInHome); the showcase
/// car stays where the home page put it.
/// </summary>
public class HomePageWidget : MonoBehaviour
{
    /// <summary>
    /// Set on the prefab.
    /// </summary>
    public UIButton StartBtn;

    private void Start()
    {
        StartBtn.onClick.Add(new EventDelegate(StartOnClick));
    }

    private void StartOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/CarParkWidget", true);
    }
}
