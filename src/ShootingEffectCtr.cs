using UnityEngine;

public class ShootingEffectCtr : MonoBehaviour {

    public static ShootingEffectCtr Instance;

	private GunModeController _gunModeCtr;

    private GameObject _effectPrefab;

    private Material _shootMaterial;

    private float _gameCameraSharkSpeed = 0.2f;


    private Vector3 _oldRotation = Vector3.zero;
    private Vector3 _targetRotation = Vector3.zero;

    private float _effectDestoryTime = 1f;

    /// <summary>
    /// Each new instance overwrites the static Instance, so the last one awoken wins.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        _shootMaterial = Resources.Load<Material>("Materials/ShootMaterial");
    }
	// Use this for initialization
	void Start () {
        
	}


    public void SharkingOneEffect()
    {
        ShakeCamera(GameManager.Instance.GameCamera);
    }

    void ShakeCamera(GameObject _Go)
    {
        GameStatusController _gmStatusCtr = GameManager.Instance.GunModeCtrl.GmStatusController;
        // Shakes only while the status is the Gaming item of GmStatusItem. Otherwise it removes the
        // first iTween on the camera, which also stops a shake in progress.
        if (_gmStatusCtr.CurrentStatus == _gmStatusCtr.GmStatusItem[(int)eGameStatus.Gaming])
        {
            // Shakes 0.3 on the x axis for 0.2 seconds.
            iTween.ShakeRotation(_Go, new Vector3(0.3f, 0f, 0f), _gameCameraSharkSpeed);
        }
        else
        {
            iTween _iTween = _Go.GetComponent<iTween>();
            if (_iTween != null)
            {
                Destroy(_iTween);
            }
        }
    }

    public void FromAPointToBPointDrawLine(Vector3 _EndPos)
    {
    }
}
