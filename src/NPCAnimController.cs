/*
 * Drives an NPC's Animator through named triggers, with attacks gated by a cooldown that Invoke
 * clears after AttackSpeed seconds.
 */
using UnityEngine;

public class NPCAnimController : MonoBehaviour {
	
	Animator _animator;
	public float AttackSpeed;
	float _attackCDTimer;
	bool _isAttackCD;
	string _attackStr =string.Empty;
	float _lenth;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public void Init()
	{
	}
	public void PlayDead()
	{
		_animator.SetTrigger("Dead");
	}

	public void PlayApplyDamage()
	{
		_animator.SetTrigger("ApplyDamage");
	}

	public void PlayAttack(string _NPCResName)
	{
		if(!_isAttackCD)
		{
			// JMS_A_10 always uses Attack1; other NPCs pick Attack1 or Attack2, because the
			// integer Range excludes 3.
			if(!_NPCResName.Equals("JMS_A_10"))
			{
				//定义随机攻击的范围，进而获取要播放动画片段的字符串
				int _attackindex = UnityEngine.Random.Range(1,3);

				_attackStr = "Attack"+_attackindex;
			}
			else
			{
				_attackStr = "Attack"+1;
			}
			_animator.SetTrigger(_attackStr);
			NPCAttackCD();
		}
	}
	void NPCAttackCD()
	{
		_isAttackCD = true;
		// Idle is triggered right after the attack trigger; calls to PlayAttack during the
		// cooldown are ignored.
		PlayIdle();
		Invoke("NPCCanAttack",AttackSpeed);

	}
	void NPCCanAttack()
	{
		_isAttackCD = false;
	}
	public void PlayIdle()
	{
		_animator.SetTrigger("Idle");
	}
	public void PlayWalk()
	{
		_animator.SetTrigger("Walk");
	}
}
