/*
 * Enums that set a tween's play direction and when its target is enabled or disabled.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	/// <summary>
	/// Negative, zero and positive values line up with Direction's Reverse, Toggle and Forward.
	/// </summary>
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }
}
