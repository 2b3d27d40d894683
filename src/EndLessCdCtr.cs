using UnityEngine;
using System;

/// <summary>
/// The cooldown clock of an endless mode, on the garage's CarEndLessModeBtn or GunEndLessModeBtn
/// (EndLessType names the mode). The clock starts when a run of that mode begins
/// (GameTimeCoolSingleton.StartGameTimeCd); for CdSeconds after it the mode's button is shut
/// (CarParkWidget.CarIsCd / GunIsCd) and the child "CdLabel" shows the time left.
/// </summary>
public class EndLessCdCtr : MonoBehaviour
{
    public eMatchLevelType EndLessType = eMatchLevelType.CarEndLess;
    public int CdSeconds = 600;

    private UILabel _cdLabel;

    private void Awake()
    {
        _cdLabel = transform.FindChild("CdLabel").GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        UpdateCd();
    }

    private void Update()
    {
        UpdateCd();
    }

    /// <summary>
    /// Seconds of cooldown left, 0 when the mode is free. A start in the future is the "never
    /// started" mark (DateTime.MaxValue as saved), so it counts as free.
    /// </summary>
    private int GetCdLeftSeconds()
    {
        DateTime tempStart = GameTimeCoolSingleton.Instance.GetDateTime(EndLessType);
        DateTime tempNow = DateTime.Now;
        if (tempStart > tempNow)
        {
            return 0;
        }
        double tempLeft = CdSeconds - (tempNow - tempStart).TotalSeconds;
        return tempLeft > 0 ? (int)Math.Ceiling(tempLeft) : 0;
    }

    private void UpdateCd()
    {
        int tempLeft = GetCdLeftSeconds();
        bool tempIsCd = tempLeft > 0;
        if (CarParkWidget.Instance != null)
        {
            if (EndLessType == eMatchLevelType.CarEndLess)
            {
                CarParkWidget.Instance.CarIsCd = tempIsCd;
            }
            else
            {
                CarParkWidget.Instance.GunIsCd = tempIsCd;
            }
        }
        _cdLabel.gameObject.SetActive(tempIsCd);
        _cdLabel.text = (tempLeft / 60).ToString("00") + ":" + (tempLeft % 60).ToString("00");
    }
}
