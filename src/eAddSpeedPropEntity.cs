/*
 * eAddSpeedPropEntity is a prop that spends one count to add a 5×1×10 trigger box to the car's
 * "Collider" child, notify CarController and hand itself to
 * GMRes.RealWaitTimeToEffectGoneAddSpeedProp. EffectGone destroys that box and notifies
 * CarController that the effect has ended.
 */
using UnityEngine;

public class eAddSpeedPropEntity : PropEntity
{
	public eAddSpeedPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eAddSpeedPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }

    /// <summary>
    /// Kept from UseProp so that EffectGone can destroy the same component.
    /// </summary>
    private BoxCollider boxCollider;

    public override void EffectGone()
    {
        // When no collider was added, EffectGone does nothing, including not notifying
        // CarController.
        if (boxCollider != null)
        {
            UnityEngine.Object.Destroy(boxCollider);

            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.AddSpeedAndGoldPropEffectGone();
        }
    }

    public override void UseProp()
    {
        if (Count >= 1)
        {
            Count--;
            Transform colliderTra = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild("Collider");
            boxCollider = colliderTra.gameObject.AddComponent<BoxCollider>();
            // As a trigger it reports overlaps without physically pushing the objects it touches.
            boxCollider.isTrigger = true;

            boxCollider.size = new Vector3(5, 1, 10);
            boxCollider.center = Vector3.zero;

            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.UseAddSpeedAndGoldProp(this);

            GameManager.Instance.GMRes.RealWaitTimeToEffectGoneAddSpeedProp(this);
        }
    }
}
