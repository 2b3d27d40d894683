using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// The level's resources, on the "GameResource" object GameManager makes when a level scene loads:
/// the bullet and skid-mark prefabs, the level's named map points (MapPointMng) and its routes, and
/// the timers that end a prop's effect after its ContinueTime.
/// The map with its routes is the prefab "Maps/&lt;scene name&gt;"; the points' places come from the
/// scene's data "LevelPoints/&lt;scene name&gt;", one point a line: "MapPoints/Name x y z [yAngle]"
/// (the named map points) or "Path/On/The/Map x y z [yAngle]" (a route's or reset point of the map),
/// the route groups being CarNormalPoints, CarEndLessPoints, GunNormalPoints and GunEndLessPoints.
/// </summary>
public class GameResource : MonoBehaviour
{
    public Transform BulletPrefab;
    public Skidmarks SkidMarks;
    public WayPointManager MapPointMng;
    public WayPointManager[] CarNormalPoints;
    public WayPointManager[] CarEndLessPoints;
    public WayPointManager[] GunNormalPoints;
    public WayPointManager[] GunEndLessPoints;

    private void Awake()
    {
        BulletPrefab = Resources.Load<Transform>("Bullet/BulletPrefab");
        SkidMarks = Resources.Load<Skidmarks>("Skidmarks/Skidmarks");

        // The map, found by the scene's name as its tag, holds the routes, their spawn points and
        // the reset points with their scripts ("Maps/<scene name>").
        string tempScene = GameManager.Instance.SelectedMatch.SceneName;
        GameObject tempMap = Instantiate(Resources.Load<GameObject>("Maps/" + tempScene)) as GameObject;
        tempMap.name = tempScene;
        tempMap.tag = tempScene;

        // The named map points are all made before their WayPointManager is added, since a manager
        // reads its children in its Awake; the map's routes already hold theirs (from the prefab),
        // which only get their places here.
        TextAsset tempData = Resources.Load<TextAsset>("LevelPoints/" + tempScene);
        foreach (string tempLine in tempData.text.Split('\n'))
        {
            string[] tempWords = tempLine.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (tempWords.Length < 4 || tempWords[0].StartsWith("#"))
            {
                continue;
            }
            Transform tempPoint = GetChild(tempWords[0].StartsWith("MapPoints/") ? transform : tempMap.transform, tempWords[0]);
            tempPoint.localPosition = new Vector3(Number(tempWords[1]), Number(tempWords[2]), Number(tempWords[3]));
            tempPoint.localEulerAngles = new Vector3(0f, tempWords.Length > 4 ? Number(tempWords[4]) : 0f, 0f);
        }

        MapPointMng = GetChild(transform, "MapPoints").gameObject.AddComponent<WayPointManager>();
        CarNormalPoints = GetRoutes(tempMap.transform, "CarNormalPoints");
        CarEndLessPoints = GetRoutes(tempMap.transform, "CarEndLessPoints");
        GunNormalPoints = GetRoutes(tempMap.transform, "GunNormalPoints");
        GunEndLessPoints = GetRoutes(tempMap.transform, "GunEndLessPoints");
    }

    public void RealWaitTimeToEffectGoneAddSpeedProp(PropEntity _PropEntity)
    {
        StartCoroutine(WaitTimeToEffectGone(_PropEntity));
    }

    public void RealWaitTimeToEffectGoneMachineGun(PropEntity _PropEntity)
    {
        StartCoroutine(WaitTimeToEffectGone(_PropEntity));
    }

    public void WaitTimeToDestoryPropEffect(PropEntity _PropEntity)
    {
        StartCoroutine(WaitTimeToEffectGone(_PropEntity));
    }

    /// <summary>
    /// Waits the prop's ContinueTime in game time (so a pause holds it), then ends its effect.
    /// </summary>
    private IEnumerator WaitTimeToEffectGone(PropEntity _PropEntity)
    {
        yield return new WaitForSeconds(_PropEntity.ContinueTime);
        _PropEntity.EffectGone();
    }

    /// <summary>
    /// The map's routes of that group (each a WayPointManager child), in map order.
    /// </summary>
    private static WayPointManager[] GetRoutes(Transform _Map, string _Group)
    {
        Transform tempGroup = _Map.FindChild(_Group);
        WayPointManager[] tempRoutes = new WayPointManager[tempGroup.childCount];
        for (int i = 0; i < tempRoutes.Length; i++)
        {
            tempRoutes[i] = tempGroup.GetChild(i).GetComponent<WayPointManager>();
        }
        return tempRoutes;
    }

    /// <summary>
    /// The child at that path, made (with the objects on the way) when missing.
    /// </summary>
    private static Transform GetChild(Transform _Parent, string _Path)
    {
        foreach (string tempName in _Path.Split('/'))
        {
            Transform tempChild = _Parent.FindChild(tempName);
            if (tempChild == null)
            {
                tempChild = new GameObject(tempName).transform;
                tempChild.parent = _Parent;
                tempChild.localPosition = Vector3.zero;
            }
            _Parent = tempChild;
        }
        return _Parent;
    }

    private static float Number(string _Text)
    {
        return float.Parse(_Text, CultureInfo.InvariantCulture);
    }
}
