/*
 * Plays a gun's change-bullet and attack animations and switches the child particle effects on and
 * off around them. Awake finds the effect children under ParticleTra and hides them. The
 * change-bullet effect must exist, while the two attack effects may be missing and are
 * null-checked. The attack effects are hidden on a timer through Invoke, and the change-bullet
 * sparks through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class GunAnimController : MonoBehaviour
{
    private Transform _changeBulletParticleTra;
    private Transform _attackParticleTra;
    private Transform _attackTra2;
    private string _animName = "ChangeBullet";
    private string _attackName = "Attack";
    void Awake()
    {
        Init();
    }

    public void PlayChangeBulletAnim()
    {
        _changeBulletParticleTra.gameObject.SetActive(true);
        this.animation.Play(_animName);
        // The sparks are already on. After 2 s, PlayParticle keeps them on and hides them 3 s
        // later, so they show for about 5 s in all.
        Invoke("PlayParticle", 2f);
    }

    public void PlayAttackAnim()
    {
        int ClipCount = this.animation.GetClipCount();
        // Plays the attack clip only when the animation has more than one clip; the effects show
        // either way.
        if (ClipCount > 1)
            this.animation.Play(_attackName);
        ShowAttackPar();
    }
    private void ShowAttackPar()
    {
        // Cancelling first means that repeated attacks within 0.2 s keep the effects on until 0.2
        // s after the last one.
        CancelInvoke("HideAttackPar");
        if (_attackParticleTra != null)
            _attackParticleTra.gameObject.SetActive(true);
        if (_attackTra2 != null)
            _attackTra2.gameObject.SetActive(true);
        Invoke("HideAttackPar", 0.2f);
    }
    private void HideAttackPar()
    {
        if (_attackParticleTra != null)
            _attackParticleTra.gameObject.SetActive(false);
        if (_attackTra2 != null)
            _attackTra2.gameObject.SetActive(false);
    }

    void PlayParticle()
    {
        ShowTheParticle(_changeBulletParticleTra, 3);
    }

    void Init()
    {
        _changeBulletParticleTra = this.transform.FindChild("ParticleTra/EFX_sparks").transform;
        _attackParticleTra = this.transform.FindChild("ParticleTra/EFX_WMF01");
        _attackTra2 = this.transform.FindChild("ParticleTra/EFX_capsulas 1");
        _changeBulletParticleTra.gameObject.SetActive(false);
        if (_attackParticleTra != null)
            _attackParticleTra.gameObject.SetActive(false);
        if (_attackTra2 != null)
            _attackTra2.gameObject.SetActive(false);
    }

    private void ShowTheParticle(Transform _Tra,float _Timer)
    {
        if(!_Tra.gameObject.activeSelf)
        {
            _Tra.gameObject.SetActive(true);
        }
        this.StartCoroutine(RealHideParticle(_Tra, _Timer));
    }
    IEnumerator RealHideParticle(Transform _Tra,float _Timer)
    {
        yield return new WaitForSeconds(_Timer);
        _Tra.gameObject.SetActive(false);
    }

}
