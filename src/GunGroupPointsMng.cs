/*
 * Route settings that add only empty Start and Update.
 */
using UnityEngine;

/// <summary>
/// 第三人称射击模式，路径配置脚本
/// </summary>
public class GunGroupPointsMng : GroupPointsMng 
{
	void Start () 
    {
         
	}

	void Update () 
    {
	    
	}
}
