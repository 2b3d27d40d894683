using UnityEngine;

/// <summary>
/// Floating score: a "+score" label appears on the UI over the world point that scored and flies to
/// the HUD's score point (ScorePathAnimCtr), where it is removed.
/// </summary>
public class ScoreDynSingleton
{
    public static readonly ScoreDynSingleton Instance = new ScoreDynSingleton();

    private ScoreDynSingleton()
    {
    }

    public void AddScore(int _Score, Vector3 _WorldPos, Color _Color)
    {
        GameUIController tempUI = GameManager.Instance.GameUIController;
        Transform tempTarget = tempUI.CarUI != null ? tempUI.CarUI.ScorePoint : tempUI.GunUI.ScorePoint;

        // The label sits beside the score point, in the HUD, so it can fly to its local position.
        GameObject tempGo = new GameObject("ScoreDyn");
        tempGo.transform.parent = tempTarget.parent;
        // The game camera's view of the point, placed at the same spot of the UI camera's view.
        Vector3 tempViewPos = GameManager.Instance.GameCamera.GetComponent<Camera>().WorldToViewportPoint(_WorldPos);
        Vector3 tempUIPos = UICamera.mainCamera.ViewportToWorldPoint(tempViewPos);
        tempGo.transform.position = new Vector3(tempUIPos.x, tempUIPos.y, tempTarget.position.z);

        UILabel tempLabel = tempGo.AddComponent<UILabel>();
        tempLabel.text = "+" + _Score;
        tempLabel.color = _Color;

        ScorePathAnimCtr tempAnim = tempGo.AddComponent<ScorePathAnimCtr>();
        tempAnim.TargetPos = tempTarget.localPosition;
        tempAnim.Init();
    }
}
