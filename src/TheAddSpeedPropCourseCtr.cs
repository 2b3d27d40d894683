/*
 * Starts in-game tutorial step 15 each time a collider whose parent is tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class TheAddSpeedPropCourseCtr : MonoBehaviour
{
    private void OnTriggerEnter(Collider _Other)
    {
        if (_Other.transform.parent != null)
        {
            if (_Other.transform.parent.tag == "Player")
            {
                TutorialSingleton.Instance.StartGameTheCourse(15);
            }
        }
    }
}
