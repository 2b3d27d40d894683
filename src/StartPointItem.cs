/*
 * Draws a start-point gizmo icon at this object's position in the editor.
 */
using UnityEngine;


[
	ExecuteInEditMode,
	AddComponentMenu("Racing Game Kit/Start Finish/Start Point")]
public class StartPointItem : MonoBehaviour {

	void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position,"icon_startpoint.tif", false);
		 
	}
 
}
