/*
 * Starts in-game tutorial step 17 each time a collider whose parent carries the Player tag enters
 * this trigger.
 */
using UnityEngine;

public class TheObstacleCourseCtr : MonoBehaviour
{
    private void OnTriggerEnter(Collider _Other)
    {
        if (_Other.transform.parent != null)
        {
            if (_Other.transform.parent.tag == "Player")
            {
                TutorialSingleton.Instance.StartGameTheCourse(17);
            }
        }
    }
}
