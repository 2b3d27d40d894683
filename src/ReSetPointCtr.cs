/*
 * Reset point trigger: when a collider whose parent is tagged Player enters, this point becomes
 * the current reset point and the next is the following index.
 */
using UnityEngine;

public class ResetPointCtr : MonoBehaviour
{
    /// <summary>路点的索引</summary>
    public int Index;

    private void OnTriggerEnter(Collider _Other)
    {
        if (_Other.transform.parent != null && _Other.transform.parent.tag == "Player")
        {
            SolveCarQuestion.Instance.CurrentResetPointCtr = this;
            // The last index wraps around: with 6 points, Index 5 sets point 0 as next.
            if (Index < SolveCarQuestion.Instance.ResetPointDic.Count - 1)
            {
                SolveCarQuestion.Instance.NextResetPointCtr = SolveCarQuestion.Instance.ResetPointDic[Index + 1];
            }
            else
            {
                SolveCarQuestion.Instance.NextResetPointCtr = SolveCarQuestion.Instance.ResetPointDic[0];
            }
        }
    }

}
