/*
 * Data for one gift pack that can be bought: resource and display names, icon, price in RMB, the
 * gold and copper coins it grants, and one count for each of twelve prop or bullet kinds. The
 * constructor fills all of these scalar fields from its arguments. GiftCar, GiftGun and
 * GiftPropList are not constructor arguments, so the car and the gun start as null and the list
 * starts empty until other code fills them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftPackEntity {


    public eEntityType EntityType = eEntityType.GiftPack;
    public string ResName = string.Empty;							//礼包的实体名
    public string GiftName = string.Empty;                          //名字
    public string IconName = string.Empty;                          //包裹的名字
    public double RMBPrice = 100;                                         //人民币价格

    public int GoldCoinCount;                                         //金币获得数量
    public int CopperCoinCount;                                       //铜币获得数量
    public CarEntity GiftCar;                                         //礼品包赠送的车子
    public GunEntity GiftGun;                                         //礼品包赠送的枪

    public List<PropEntity> GiftPropList = new List<PropEntity>();    //道具包列表


    /// <summary>
    /// The per-kind counts are kept as separate fields next to GiftPropList; the constructor fills
    /// only these counts, not the list.
    /// </summary>
    public int eMissilePropNum;            //导弹道具数量
    public int eMachineGunPropNum;         //机关枪道具数量
    public int eAddSpeedPropNum;           //加速道具数量
    public int eTimerBoomPropNum;          //定时炸弹道具数量
    public int eAbilityIntensivePropNum;   //能力增强道具数量
    public int eAddHpPropNum;              //加血道具数量
    public int eAddScoresPropNum;          //加分道具数量
    public int eAddMoneyPropNum;           //加钱道具数量
    public int eAddArrowBulletPropNum;     //加弓箭手子弹数量
    public int eAddEnergyBulletPropNum;    //加能量枪子弹数量
    public int eAddModernBulletPropNum;    //加现代枪子弹数量
    public int eAddBackBulletPropNum;      //加回旋镖子弹数量




    /// <summary>
    /// The twelve trailing ints are positional and must follow the parameter order, missile first
    /// and then machine gun. Passing two of them in swapped order still compiles and stores each
    /// value in the wrong count.
    /// </summary>
    public GiftPackEntity(string _ResName, string _GiftName, string _IconName, double _RMBPrice , int _GoldCoinCount , int _CopperCoinCount,
                           int _eMissilePropNum, int _eMachineGunPropNum , int _eAddSpeedPropNum, int _eTimerBoomPropNum, 
                           int _eAbilityIntensivePropNum, int _eAddHpPropNum , int _eAddScoresPropNum, int _eAddMoneyPropNum, 
                           int _eAddArrowBulletPropNum, int _eAddEnergyBulletPropNum, int _eAddModernBulletPropNum, int _eAddBackBulletPropNum) {
        ResName = _ResName;
        GiftName = _GiftName;
        IconName = _IconName;
        RMBPrice = _RMBPrice;
        GoldCoinCount = _GoldCoinCount;
        CopperCoinCount = _CopperCoinCount;
        eMachineGunPropNum = _eMachineGunPropNum;
        eMissilePropNum = _eMissilePropNum;
        eAddSpeedPropNum = _eAddSpeedPropNum;
        eTimerBoomPropNum = _eTimerBoomPropNum;
        eAbilityIntensivePropNum = _eAbilityIntensivePropNum;
        eAddHpPropNum = _eAddHpPropNum;
        eAddScoresPropNum = _eAddScoresPropNum;
        eAddMoneyPropNum = _eAddMoneyPropNum;
        eAddArrowBulletPropNum = _eAddArrowBulletPropNum;
        eAddEnergyBulletPropNum = _eAddEnergyBulletPropNum;
        eAddModernBulletPropNum = _eAddModernBulletPropNum;
        eAddBackBulletPropNum = _eAddBackBulletPropNum;
    }
}
