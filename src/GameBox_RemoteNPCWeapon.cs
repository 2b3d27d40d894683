using UnityEngine;
using System.Collections.Generic;

public class GameBox_RemoteNPCWeapon : MonoBehaviour
{
    public GameBoxEntity MyGameBoxEntity;
    private float _distance;
    private Vector3 StartPoint; //开始点
    private Vector3 MinPoint; //最低点
    private Vector3 EndPoint; //结束点
    private Vector3[] _paths; //轨迹点
    private Transform _player;

    private float distance;
    private float lenth;
    private float _height = 2.0f; //脱离地面高度
    private float _time = 5f;//运动时间
    private float _rotateSpeed = 100;//旋转速度
    private Vector3 angle = Vector3.zero; //记录旋转角度

    // Use this for initialization
    void Start()
    {
        // World position is required because the path and EndPoint are in world space.
        StartPoint = transform.position; //不要用transform.localPosition

        // Aimed 2 units below the gun position as read at spawn; later player movement does not
        // retarget it.
        EndPoint = GameManager.Instance.GunModeCtrl.Pos + Vector3.down * 2;

        _player = GameManager.Instance.GunModeCtrl.GunGMObjet.transform;
        #region 计算轨迹
        // The arc's middle point lies 30% of the way from start to end horizontally and 2 units
        // above the mean height. Example: start (0,0,0), end (10,0,10) gives (3,2,3).
        MinPoint = new Vector3((EndPoint.x - StartPoint.x) * 0.3f + StartPoint.x, (StartPoint.y + EndPoint.y) * 0.5f + _height, (EndPoint.z - StartPoint.z) * 0.3f + StartPoint.z);
        _paths = new Vector3[3];//轨迹点
        _paths[0] = StartPoint;
        _paths[1] = MinPoint;
        _paths[2] = EndPoint;
        #endregion

        // No oncomplete; arrival is detected in Update by distance instead.
        iTween.MoveTo(gameObject, iTween.Hash("path", _paths, "movetopath", true, "time", _time));
    }

    // Update is called once per frame
    void Update()
    {
       
        if (_player == null)
        {
            // Without a player transform, damage applies only when the launch point itself was
            // within 5 of the target; either way the projectile goes on arrival, scoring nothing.
            if (Vector3.Distance(transform.position, EndPoint) < 2)
            {
                distance = Vector3.Distance(StartPoint, EndPoint);
                if (distance < 5)
                {
                    GunController.Instance.ApplyDamage(MyGameBoxEntity.Harm);
                    GunParticlesCtr.Instance.PlayNPCBoomAttackEffect();
                }
                GameManager.Instance.GunModeCtrl.AllNPCWeapon.Remove(this);
                DestoryGo();
               
            }
          
           
        }
        else
        {
            if (Vector3.Distance(transform.position, EndPoint) < 2)
            {
                // Damage lands only if the player is still within 5 units of the aim point when
                // the projectile gets within 2 of it; a miss goes too, scoring nothing.
                distance = Vector3.Distance(_player.position, EndPoint);
                if (distance < 5)
                {
                    GunController.Instance.ApplyDamage(MyGameBoxEntity.Harm);
                    GunParticlesCtr.Instance.PlayNPCBoomAttackEffect();
                }
                GameManager.Instance.GunModeCtrl.AllNPCWeapon.Remove(this);
                DestoryGo();
                
            }
            transform.Rotate(Vector3.left * _rotateSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// 摧毁该对象.
    /// </summary>
    public void DestoryGo()
    {
        // Score is added only while the projectile is still registered in AllNPCWeapon, so a
        // repeated call does not count twice.
        if (GameManager.Instance.GunModeCtrl.AllNPCWeapon.Contains(this))
        {
            GameManager.Instance.PlayerScore += MyGameBoxEntity.Score;
            GameManager.Instance.GunModeCtrl.AllNPCWeapon.Remove(this);
            // 添加动态分数
            if (transform != null)
            {
                ScoreDynSingleton.Instance.AddScore(MyGameBoxEntity.Score, transform.position, Color.red);
            }


        }
         
        if (gameObject != null)
        {
            DestroyObject(gameObject); 
        }
    }


}
