using UnityEngine;

/// <summary>
/// The background art of one gift pack: a prefab under "UI/BeforeInGame/Shop/AllGiftIBg" that
/// GiftsWidget loads with LoadAll and GiftItem shows behind the pack. CurrentGuftType names the
/// pack it belongs to (its name is the pack's ResName).
/// </summary>
public class GiftBg : MonoBehaviour
{
    public eGiftType CurrentGuftType = eGiftType.None;
}
