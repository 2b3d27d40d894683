/*
 * Empty component, required by WayPointManager on the same object.
 */
using UnityEngine;

[
ExecuteInEditMode,
AddComponentMenu("Racing Game Kit/Helpers/Spline Interpolator"),
]
public class SplineInterpolator : MonoBehaviour {

}
