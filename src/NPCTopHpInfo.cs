/*
 * Keeps an NGUI health bar above an NPC. SetInfo must be called first. It fetches the slider and
 * follow components, registers SliderValueChange on the slider's onChange, points the follower at
 * the target through both cameras, and fills HP to the maximum. UpdateHPSlider then subtracts
 * damage and destroys the bar's object once HP reaches zero.
 */
using UnityEngine;

public class NPCTopHpInfo : MonoBehaviour {
    private UISlider _hpSlider;
    private UIFollowTarget _followTarget;

    //实际当前的血量
    private int _realCurrentHp;
    //工具当前 需要显示的血量
    private int _maxHp;
    private int _currentHp;
    //动画时间
    private float _lerpTimer = 0.2f;//动画播放时间
    //控制停留时间
    private float _timer = 5f;

    private void Init(){
        _followTarget = GetComponent<UIFollowTarget> ();
        _hpSlider = GetComponent<UISlider> ();

        _hpSlider.onChange.Add (new EventDelegate (this, "SliderValueChange"));
    }


    public void SetInfo(Camera _MainCamera,Camera _UiCamera,Transform _FollowTra,int _MaxHp){
        Init ();

        _followTarget.gameCamera = _MainCamera;
        _followTarget.uiCamera = _UiCamera;
        _followTarget.target = _FollowTra;

        _maxHp = _MaxHp;
        _currentHp = _MaxHp;
    }

    public void UpdateHPSlider(int _Damage){
        // Comparing this with null uses Unity's check for a destroyed object, so a bar that has
        // already been removed is left alone.
        if (this != null && !this.gameObject.activeSelf) {
            this.gameObject.SetActive (true);
        }
        if (this ==null) {
            return;
        }
        _currentHp -= _Damage;
        if (_currentHp <= 0) {
            _currentHp = 0;
            _hpSlider.value = 0f;
            DestroyNPCTopHp ();
        }
        // Example: with max 200 and HP 200, damage 50 leaves 150 and a slider value of 0.75.
        // Damage beyond the remaining HP clamps HP to 0.
        _hpSlider.value = (1.0f * _currentHp) / (1.0f * _maxHp);
    }

    public void SliderValueChange(){
        if (_hpSlider.value <= 0) {
            Invoke ("DestroyNPCTopHp", 0.01f);
        }
    }

    private void HideHpAuto(){
        gameObject.SetActive (false);
    }
    private void DestroyNPCTopHp(){
        if(gameObject!=null){
            Object.DestroyObject (gameObject);
        }
    }
}
