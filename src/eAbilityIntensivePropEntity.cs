/*
 * eAbilityIntensivePropEntity is a prop that spends one count to notify GunController if present,
 * halve Time.timeScale, count the use and hand itself to GMRes.WaitTimeToDestoryPropEffect;
 * EffectGone sets the time scale back to 1.
 */
using UnityEngine;

public class eAbilityIntensivePropEntity : PropEntity
{
    public eAbilityIntensivePropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eAbilityIntensivePropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        // Resets to 1, not to whatever scale was in force before the prop was used.
        Time.timeScale = 1;
    }

    public override void UseProp()
    {
        if (Count >= 1)
        {
            Count--;
            if (GunController.Instance != null)
            {
                GunController.Instance.UseAbilityIntensivePropMethod();
            }
            // Missile flight uses iTween with ignoretimescale, so it is not slowed by this.
            Time.timeScale = 0.5f;

            GameManager.Instance.GMRes.WaitTimeToDestoryPropEffect(this);
            HeroEntity.Instance.GunModeUseAbilityNum++;
        }
    }
}
