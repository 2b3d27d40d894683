/*
 * Shared helper instance for camera layer masks, flat-plane offsets, banned-word checks and NGUI
 * coordinate conversion. The banned-word list is loaded lazily from a Resources text asset on the
 * first CheckIsCanUse call and kept in the two fields; the other methods keep no state.
 */
using UnityEngine;

public class DorraNexToolSingleton {
    private TextAsset _textAsset;
    private string[] _noShowWords;
    private DorraNexToolSingleton() {
        Init();
    }
    public static readonly DorraNexToolSingleton Instance = new DorraNexToolSingleton();

    private void Init() {
    }

    /// <summary>
    /// 为相机添加需要剔除的Laye
    /// </summary>
    /// <param name="_LayerName">Layer名称</param>
    /// <param name="_Camera">Camera</param>
    public void AddCameraCullingMask(string _LayerName,Camera _Camera = null)
    {
        if (_Camera == null)
        {
            // Sets the bit for the named layer, leaving the others as they were; for example,
            // layer 8 ORs in 1 << 8 = 256.
            Camera.main.cullingMask |= 1 << LayerMask.NameToLayer(_LayerName);
        }else
        {
            _Camera.cullingMask |= 1 << LayerMask.NameToLayer(_LayerName);
        }
    }

    /// <summary>
    /// 移除需要剔除的Layer
    /// </summary>
    /// <param name="_LayerName"></param>
    /// <param name="_Camera"></param>
    public void RemoveCameraCullingMask(string _LayerName,Camera _Camera = null)
    {
        if (_Camera == null)
        {
            // Clears only the named layer's bit with AND NOT, keeping every other layer's bit.
            Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer(_LayerName));
        }else
        {
            _Camera.cullingMask &= ~(1 << LayerMask.NameToLayer(_LayerName));
        }
    }

    /// <summary>
    /// 根据 角度获取 _Lenth距离的目标点
    /// </summary>
    /// <param name="_NowPos"></param>
    /// <param name="_Normalized">方向向量</param>
    /// <param name="_Lenth">距离</param>
    /// <returns></returns>
    public Vector3 GetNeedPoint(Vector3 _NowPos,Vector3 _Normalized,float _Lenth)
    {
        float _dir_x = _Normalized.x;
        float _dir_z = _Normalized.z;
        // Moves along x and z only and keeps the original y; the direction is not rescaled, so
        // position (1,5,1), direction (0,1,1) and length 2 give (1,5,3).
        return new Vector3(_NowPos.x+_Lenth*_dir_x,_NowPos.y,_NowPos.z+_Lenth*_dir_z);
    }


    /// <summary>
    /// 判断是否包含屏蔽词
    /// </summary>
    /// <param name="_Str">用户名</param>
    /// <returns></returns>
    public bool CheckIsCanUse(string _Str)
    {
        if (_textAsset == null)
        {
            _textAsset = Resources.Load<TextAsset>("NoShowText/NoShow");
            _noShowWords = _textAsset.text.Split(',');
        }
        for (int i = 0; i < _noShowWords.Length; i++)
        {
            // Substring match, so a banned word anywhere in the input makes it unusable.
            if (_Str.Contains(_noShowWords[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 将手机屏幕按钮的屏幕坐标转换为NGui按钮坐标
    /// </summary>
    /// <param name="_Pos">屏幕坐标</param>
    public Vector3 ScrenesPosToNGUIPos(Vector3 _Pos)
    {
        float screenWidth = NGUITools.screenSize.x;
        float screenHeight = NGUITools.screenSize.y;
        // Subtracts half the screen width from x and a quarter of the height from y; on a 1000x800
        // screen, (600,300) becomes (100,100).
        float xPos = _Pos.x-0.5f*screenWidth;
        float yPos= _Pos.y-0.25f*screenHeight;
        return new Vector3(xPos,yPos,0f);
    }
}
