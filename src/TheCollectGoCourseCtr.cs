/*
 * Starts in-game tutorial step 19 when a collider under a Player-tagged parent enters this
 * trigger, but only while the selected match level is 3 of the Normal type.
 */
using UnityEngine;

public class TheCollectGoCourseCtr : MonoBehaviour {

    private void OnTriggerEnter(Collider _Other)
    {
        if (_Other.transform.parent != null)
        {
            if (_Other.transform.parent.tag == "Player")
            {
                //第三关普通地图
                if (GameManager.Instance.SelectedMatchLevel == 3 && GameManager.Instance.SelectedMatchLevelType == eMatchLevelType.Normal)
                {
                    TutorialSingleton.Instance.StartGameTheCourse(19);
                }
            }
        }
    }
}
