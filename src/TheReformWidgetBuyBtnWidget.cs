using UnityEngine;

/// <summary>
/// 车模式强化背包里的购买按钮
/// </summary>
public class TheReformWidgetBuyBtnWidget : TheCourseWidget
{

}
