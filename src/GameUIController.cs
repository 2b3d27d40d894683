using UnityEngine;

/// <summary>
/// The level's UI, on the level scene's "UI Root" (UIRootGo). Each mode shows its HUD, made from its
/// prefab the first time: CarUI in car mode, GunUI in gun mode. CarUI is destroyed when car mode hides
/// it, so it is null outside car mode (GameParticleCtr and PauseGamePanel rely on that).
/// </summary>
public class GameUIController : MonoBehaviour
{
    public static GameUIController Instance;

    public CarModelWidget CarUI;
    public GunModelWidget GunUI;
    public GameObject UIRootGo;

    private void Awake()
    {
        Instance = this;
        UIRootGo = gameObject;
    }

    public void ShowCarModelUI()
    {
        if (CarUI == null)
        {
            CarUI = AddWidget("UI/Game/CarModel/CarModelWidget").GetComponent<CarModelWidget>();
        }
        CarUI.gameObject.SetActive(true);
    }

    public void HideCarModelUI()
    {
        if (CarUI != null)
        {
            Destroy(CarUI.gameObject);
            CarUI = null;
        }
    }

    public void ShowGunModelUI()
    {
        if (GunUI == null)
        {
            GunUI = AddWidget("UI/Game/GunModel/GunModelWidget").GetComponent<GunModelWidget>();
        }
        GunUI.gameObject.SetActive(true);
        GunUI.UpdatePlayerScore();
    }

    public void HideGunModelUI()
    {
        if (GunUI != null && GunUI.gameObject.activeSelf)
        {
            GunUI.HideUITweenMethod();
        }
    }

    /// <summary>
    /// Shows the HUD's parts again after a camera move or a tutorial step hid them.
    /// </summary>
    public void ShowUI()
    {
        if (GunUI != null)
        {
            GunUI.ShowUI();
        }
        if (CarUI != null)
        {
            CarUI.ShowUI();
        }
    }

    public void HideUI()
    {
        if (GunUI != null)
        {
            GunUI.HideUI();
        }
        if (CarUI != null)
        {
            CarUI.HideUI();
        }
    }

    /// <summary>
    /// Opens the pause panel (it pauses the game itself), once.
    /// </summary>
    public void ShowGamePauseUI()
    {
        if (PauseGamePanel.Instance == null)
        {
            AddWidget("UI/Game/PauseGamePanel");
        }
    }

    /// <summary>
    /// Shows the props' counts again after a count changed.
    /// </summary>
    public void UpdatePropNum()
    {
        if (GunUI != null)
        {
            GunUI.UpdatePropNumOnUI();
        }
        if (CarUI != null)
        {
            CarUI.UpdatePropNum();
        }
    }

    public void UpdatePlayerScore()
    {
        if (GunUI != null)
        {
            GunUI.UpdatePlayerScore();
        }
        if (CarUI != null)
        {
            CarUI.UpdatePlayerScore();
        }
    }

    private GameObject AddWidget(string _Path)
    {
        return NGUITools.AddChild(UIRootGo, Resources.Load(_Path) as GameObject);
    }
}
