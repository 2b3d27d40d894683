/*
 * Carries the outcome of one draw: either the prize that was drawn, or the reason the draw failed.
 */
using UnityEngine;

public class LotteryArgs{
	public eLostCause LostCause;

	public LotteryGoods LotteryGood;

}
