using UnityEngine;

/// <summary>
/// Builds the concrete prop subclass matching a generic PropEntity's ePropName.
/// </summary>
public class PropFactroy
{
    public PropFactroy()
    {
    }

    public static PropEntity CreatConcreatProp(PropEntity _PropEntity)
    {
        PropEntity temp = null;
        switch (_PropEntity.ePropName)
        {
            case ePropName.eAbilityIntensive:
                temp = new eAbilityIntensivePropEntity(_PropEntity);
                break;
            case ePropName.eAddBackShootBullet:
                temp = new eAddBackShootBulletPropEntity(_PropEntity);
                break;
            case ePropName.eAddHp:
                temp = new eAddHpPropEntity(_PropEntity);
                break;
            case ePropName.eAddMoney:
                temp = new eAddMoneyPropEntity(_PropEntity);
                break;
            case ePropName.eAddScores:
                temp = new eAddScoresPropEntity(_PropEntity);
                break;
            case ePropName.eAddSpeed:
                temp = new eAddSpeedPropEntity(_PropEntity);
                break;
            case ePropName.eBackToLife:
                temp = new eBackToLifePropEntity(_PropEntity);
                break;
            case ePropName.eMachineGun:
                temp = new eMachineGunPropEntity(_PropEntity);
                break;
            case ePropName.eMissile:
                temp = new eMissilePropEntity(_PropEntity);
                break;
            case ePropName.eTimerBoom:
                temp = new eTimerBoomPropEntity(_PropEntity);
                break;
            // An unlisted ePropName leaves temp null and the next line then throws.
            default:
                break;
        }
        // PropGMObject is copied separately after construction from the source entity.
        temp.PropGMObject = _PropEntity.PropGMObject;
        return temp;
    }

}
