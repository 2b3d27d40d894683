/*
 * PropFactroy turns a generic PropEntity into the subclass that matches its ePropName by passing
 * it to that subclass's PropEntity constructor. It then assigns PropGMObject from the source to
 * the new object.
 */
using UnityEngine;

public class PropFactroy
{
    public PropFactroy()
    {
    }

    /// <summary>
    /// Each case wraps the same source entity. The PropGMObject assignment after the switch runs
    /// for every listed ePropName, so the result always carries the source's game object reference.
    /// </summary>
    public static PropEntity CreatConcreatProp(PropEntity _PropEntity)
    {
        PropEntity prop = null;
        switch (_PropEntity.ePropName)
        {
            case ePropName.eAbilityIntensive:
                prop = new eAbilityIntensivePropEntity(_PropEntity);
                break;
            case ePropName.eAddBackShootBullet:
                prop = new eAddBackShootBulletPropEntity(_PropEntity);
                break;
            case ePropName.eAddHp:
                prop = new eAddHpPropEntity(_PropEntity);
                break;
            case ePropName.eAddMoney:
                prop = new eAddMoneyPropEntity(_PropEntity);
                break;
            case ePropName.eAddScores:
                prop = new eAddScoresPropEntity(_PropEntity);
                break;
            case ePropName.eAddSpeed:
                prop = new eAddSpeedPropEntity(_PropEntity);
                break;
            case ePropName.eBackToLife:
                prop = new eBackToLifePropEntity(_PropEntity);
                break;
            case ePropName.eMachineGun:
                prop = new eMachineGunPropEntity(_PropEntity);
                break;
            case ePropName.eMissile:
                prop = new eMissilePropEntity(_PropEntity);
                break;
            case ePropName.eTimerBoom:
                prop = new eTimerBoomPropEntity(_PropEntity);
                break;
            // An unlisted ePropName leaves prop null and the next line then throws.
            default:
                break;
        }
        prop.PropGMObject = _PropEntity.PropGMObject;
        return prop;
    }

}
