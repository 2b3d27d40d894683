/*
 * Per-route spawn settings: play-mode tag, attempt count Num, percent chance Rate, style.
 */
using UnityEngine;

/// <summary>
/// 绑定在点线父物体上的脚本，用来表示当前线段的刷怪类型和随机比。（*目前并没有区分)
/// </summary>
public class GroupPointsMng : MonoBehaviour 
{
    public eMatchPlayMode PlayMode;
    public int Num;
    public int Rate = 100;
    public eStyle Style = eStyle.None;
}
