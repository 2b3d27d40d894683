/*
 * Chooses and plays an impact sound for the obstacle on the same GameObject, based on the obstacle
 * type held by its GameBox_Obstacle entity. Hit sounds separate car-type obstacles from all
 * others. Machine-gun sounds separate a small set of drums, barricades and stone from everything
 * else. The explosion sound plays unconditionally.
 */
using UnityEngine;

public class GameBox_Obstacle_AudioCtr : MonoBehaviour {
    private GameBox_Obstacle _obstacle;

    void Start()
    {
        // This is fetched in Start, so the play methods assume a GameBox_Obstacle sits on the same
        // object and that Start has already run; otherwise _obstacle is null.
        _obstacle = GetComponent<GameBox_Obstacle>();
    }


    /// <summary>
    /// 使用弹药播放
    /// </summary>
    public void PlayHitAduio()
    {
        // The eight listed car types, large and small, get the car hit clip; any other type,
        // including drums and barricades, gets the generic clip.
        if (_obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BigBlueCar || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BigOldGreenCar ||         _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BigSmallGreenCar || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BigWhiteCar ||          _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BlueCar || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.GreenCar || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.OrangeCar ||         _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.RedCar)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/HitCarObstacle"]);
        }
        else
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/HitOtherObstacle"]);
        }
    }

    /// <summary>
    /// 子弹箱弹药箱播放
    /// </summary>
    public void PlayMachineAudio()
    {
        // The three oil drums, both barricades and the big stone get the small machine-gun clip;
        // every other type, including all car types, gets the big one.
        if (_obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.RedOilDrum || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.GreyOilDrum || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BlueOilDrum || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BoxBarricades || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.CapsuleBarricades || _obstacle.MyGameBoxEntity.ObstacleType == eObstacleType.BigStone)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Obstacle/MachineGunSmall"]);
        }
        else
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Obstacle/MachineGunBig"]);
        }
    }

    /// <summary>
    /// 出现爆炸的音乐
    /// </summary>
    public void PlayRedOildBoomAudio()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Obstacle/RedOildBoom"]);
    }
}
