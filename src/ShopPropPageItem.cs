/*
 * Fills the six ShopPropItem slots of one shop page from an array of PropEntity values and hides
 * the slots that are not used.
 */
using UnityEngine;

public class ShopPropPageItem : MonoBehaviour {
	
	public ShopPropItem _shopPropItem1;
	public ShopPropItem _shopPropItem2;
	public ShopPropItem _shopPropItem3;
	public ShopPropItem _shopPropItem4;
	public ShopPropItem _shopPropItem5;
	public ShopPropItem _shopPropItem6;
	private ShopPropItem[] _array;
	
	void Awake () 
	{
		// The array follows hierarchy order, and at least six items must exist or the indexing
		// below throws.
		_array = GetComponentsInChildren<ShopPropItem> ();
		_shopPropItem1 = _array[0];
		_shopPropItem2 = _array[1];
		_shopPropItem3 = _array[2];
		_shopPropItem4 = _array[3];
		_shopPropItem5 = _array[4];
		_shopPropItem6 = _array[5];
	}
	
	private void Init()
	{
	}
	
	/// <summary>
	/// index is how many entities to show. For example, index 4 with All 6 fills slots 0–3 and
	/// deactivates slots 4 and 5.
	/// </summary>
	public void SetShopPropItem(PropEntity[] _PropEntityArray,int index = 6,int All = 6)
	{
		for(int i = 0;i < index;i++)
		{
			_array[i].MyPropEntity = _PropEntityArray[i];
			_array[i].UpdateInfo(_array[i].MyPropEntity);
		}
		
		for(int i = index;i < All;i++)
		{
			_array[i].gameObject.SetActive(false);
		}
	}
}
