/*
 * Keeps the car track ahead of the player and ends the match after its round count. In dynamic
 * mode, Start wraps the tagged scene map in a CarScenesCtr and, 0.1 s later, places a clone one
 * segment length ahead. Update then watches the car's z against ChangePos, and ChangeMap moves the
 * map behind to the front and swaps the current and next references. In static mode AddRoundCount
 * counts laps on one map. Both paths show the game-over text one second after the last round.
 */
using System.Collections;
using UnityEngine;

public class MapDynamic : MonoBehaviour 
{
    /// <summary>
    /// _currentScenesCtr belongs to CurrentMap and _nextScenesCtr to NextMap; ChangeMap swaps both
    /// pairs in the same step, using the temp slots, so they stay matched.
    /// </summary>
    private CarScenesCtr _currentScenesCtr, _nextScenesCtr, _tempScenesCtr;
    public GameObject CurrentMap;
    public GameObject NextMap;
    /// <summary>
    /// Counts the map segments placed in dynamic mode. It starts at 2 because the first map and its
    /// clone are both loaded.
    /// </summary>
    public int MapIndex;
    private GameObject GoMapTmp;
    private Vector3 ChangePos = Vector3.zero;
    private eNPCMode _npcModel;
    private SceneLoadType _loadType;
    public Vector3 CarStartPos = Vector3.zero;

    public int CurrentRoundCount;
    int _roundCount;
    eMatchLevelType _selectedMatchLevelType;
    private bool _isEnterMiddleDynamic, _isEnterHightDynamic;
    private bool _isEnterMiddleStatic, _isEnterHightStatic;

    void Start()
    {
        _loadType = GameManager.Instance.CarModeCtrl.CarCurrentData.SceneLoadType;
        CarStartPos = GameManager.Instance.CarModeCtrl.CarCurrentData.MP_CarStart.position;
        if (_loadType == SceneLoadType.eDynamic)
        {
            MapIndex = 2;
            CurrentMap = GameObject.FindGameObjectWithTag(GameManager.Instance.SelectedMatch.SceneName);
            _currentScenesCtr = CurrentMap.AddComponent<CarScenesCtr>();
            _currentScenesCtr.SetCarScenesInfo(GameManager.Instance.SelectedMatch);
            ChangePos = GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Change.position;
            StartCoroutine(InstantiateScenes());
        }
        else
        {
            CurrentRoundCount = 1;
            
            CurrentMap = GameObject.FindGameObjectWithTag(GameManager.Instance.SelectedMatch.SceneName);
            _currentScenesCtr = CurrentMap.AddComponent<CarScenesCtr>();
            _currentScenesCtr.SetCarScenesInfo(GameManager.Instance.SelectedMatch);
        }

        if (GameManager.Instance.CarModeCtrl != null)
        {
            _npcModel = eNPCMode.CarModeNPC;
        }
        else
        {
            _npcModel = eNPCMode.GunModeNPC;
        }

        _roundCount = GameManager.Instance.SelectedMatch.RoundCount;
        _selectedMatchLevelType = GameManager.Instance.SelectedMatchLevelType;
    }

    void Update()
    {
        if (_loadType == SceneLoadType.eDynamic)
        {
            // The swap fires one segment length past ChangePos. With MP_Length 100 and ChangePos.z
            // 50, it fires once the car passes z 150; ChangeMap then moves ChangePos to 150, so
            // the next swap fires at 250.
            if (GameManager.Instance.CarModeCtrl.CarGMObjet.transform.position.z > ChangePos.z + GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length)
            {
                // For finite matches with RoundCount 4, swaps take MapIndex from 2 to 3 and then
                // to 4, and this check blocks any later swap; endless matches keep swapping.
                if (MapIndex < _roundCount || _selectedMatchLevelType == eMatchLevelType.CarEndLess)
                {
                    ChangeMap();
                }
            }
        }
    }

    private void LastRound()
    {
        // Invoke finds the method by its name string, so renaming RealInsGameOverTextMode breaks
        // the call without a compile error.
        Invoke("RealInsGameOverTextMode", 1.0f);
    }

    private void RealInsGameOverTextMode()
    {
        _currentScenesCtr.InsGameOverTextMode();
    }

    /// <summary>
    /// Static-mode lap counter. CurrentRoundCount starts at 1 in Start, so the final-round text is
    /// scheduled once the count reaches the match's RoundCount.
    /// </summary>
    public void AddRoundCount()
    {
        CurrentRoundCount++;
        _currentScenesCtr.ChangeMapStatic();
        if (GameManager.Instance.SelectedMatch.RoundCount <= CurrentRoundCount && GameManager.Instance.SelectedMatchLevelType != eMatchLevelType.CarEndLess)
        {
            LastRound();
        }
    }

    private void ChangeMap()
    {
        MapIndex++;
        Vector3 vectorAdd = Vector3.forward * GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length;
        // The map the car has just left is moved one length past the map ahead, before the
        // references below are swapped.
        CurrentMap.transform.position = NextMap.transform.position + vectorAdd;
        ChangePos = ChangePos + Vector3.forward * GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length;
        CarStartPos = CarStartPos + Vector3.forward * GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length;

        GoMapTmp = CurrentMap;
        CurrentMap = NextMap;
        NextMap = GoMapTmp;

        _tempScenesCtr = _currentScenesCtr;
        _currentScenesCtr = _nextScenesCtr;
        _nextScenesCtr = _tempScenesCtr;
        // After the swap, _nextScenesCtr is the controller of the map that was just moved forward.
        _nextScenesCtr.ChangeMapDynamic();

        SolveCarQuestion.Instance.ChangeMapUpdate();
        if (GameManager.Instance.SelectedMatch.RoundCount <= MapIndex && GameManager.Instance.SelectedMatchLevelType != eMatchLevelType.CarEndLess)
        {
            LastRound();
        }
    }
   
    private IEnumerator InstantiateScenes()
    {
        yield return new WaitForSeconds(0.1f);
        // The clone copies the CarScenesCtr that Start added, so that copy is removed and a new
        // one is set up for the clone.
        NextMap = Instantiate(CurrentMap) as GameObject;
        if (NextMap.GetComponent<CarScenesCtr>() != null)
        {
            Destroy(NextMap.GetComponent<CarScenesCtr>());
        }
        _nextScenesCtr = NextMap.AddComponent<CarScenesCtr>();
        _nextScenesCtr.SetCarScenesInfo(GameManager.Instance.SelectedMatch);
        NextMap.transform.position = CurrentMap.transform.position + Vector3.forward * GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length;
        SolveCarQuestion.Instance.ChangeMapUpdate();
    }
}
