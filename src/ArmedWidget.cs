/*
 * Builds the armed tab's list once in Start: it loads the row prefab, adds one row for each car
 * the hero has got and then one for each gun, filling icon, name and "Lv:" level, and finally
 * rewinds the scroll bar and fades the tab in. Awake looks up the grid, scroll bar and tween
 * first, so Start depends on it.
 */
using UnityEngine;

/// <summary>
/// The player file's armed tab: one row per owned car, then per owned gun, with its icon, name and
/// level.
/// </summary>
public class ArmedWidget : MonoBehaviour
{
    private UIGrid _grid;
    private UIScrollBar _scrollBar;
    private TweenAlpha _alphaTween;

    void Awake()
    {
        _grid = transform.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
        _scrollBar = transform.FindChild("Scroll Bar").GetComponent<UIScrollBar>();
        _alphaTween = GetComponent<TweenAlpha>();
    }

    void Start()
    {
        GameObject itemPrefeb = Resources.Load("UI/BeforeInGame/PlayerFile/ArmedItem") as GameObject;
        // Cars are added before guns, so all car rows come first; with nothing owned the grid
        // stays empty.
        foreach (CarEntity _car in HeroEntity.Instance.MyCarList)
        {
            if (_car.IsPlayerGeted)
            {
                AddItem(itemPrefeb, _car.IconName, _car.Name, _car.Level);
            }
        }
        foreach (GunEntity _gun in HeroEntity.Instance.MyGunList)
        {
            if (_gun.IsPlayerGeted)
            {
                AddItem(itemPrefeb, _gun.SpriteName, _gun.Name, _gun.Level);
            }
        }

        // Sets the bar to value 0 before the fade starts.
        _scrollBar.value = 0;
        _alphaTween.PlayForward();
    }

    private void AddItem(GameObject _Prefeb, string _IconName, string _Name, int _Level)
    {
        Transform _item = NGUITools.AddChild(_grid.gameObject, _Prefeb).transform;
        _item.FindChild("IconSprite").GetComponent<UISprite>().spriteName = _IconName;
        _item.FindChild("NameLabel").GetComponent<UILabel>().text = _Name;
        _item.FindChild("LevelLabel").GetComponent<UILabel>().text = "Lv:" + _Level;
        // Hands the new row to the grid so it takes its place in the layout.
        _grid.AddChild(_item);
    }
}
