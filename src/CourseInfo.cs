/*
 * Carries one tutorial step's index and path, a shown flag, and the click callback that course
 * widgets assign at Start.
 */
using System;
using UnityEngine;

public class CourseInfo
{
    public int Index;
    public string Path = string.Empty;
    public bool IsShow = false;
    //按下按钮执行的方法
    public BtnOnClick BtnOnClick;

    public CourseInfo(int _Index,string _Path)
    {
        Index = _Index;
        Path = _Path;
    }
}
