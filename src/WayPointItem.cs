/*
 * Holds waypoint settings: brake speeds, a transform reference, and left and right widths
 * defaulting to 2. Ground placement is inherited from ItemBase.
 */
using UnityEngine;
[
ExecuteInEditMode,
AddComponentMenu("Racing Game Kit/Waypoint/Waypoint Item")]
public class WayPointItem : ItemBase {
	[HideInInspector]
	public float angle;
	[HideInInspector]
	public float distance;
	public Transform t;
	public float SoftBrakeSpeed;
	public float HardBrakeSpeed;
	[HideInInspector]
	[SerializeField]
	public  bool SeperatedWiders = true;
	[HideInInspector]
	public float LeftWide = 2;
	[HideInInspector]
	public float RightWide  = 2;
}
