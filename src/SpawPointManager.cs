/*
 * While not playing, draws a spawn-point gizmo icon at every assigned point.
 */
using UnityEngine;

 
public class SpawPointManager : MonoBehaviour {
	
	public Transform[] points;
	void OnDrawGizmos(){
		
	 
		if(!Application.isPlaying){
			var lenght  = points.Length;
			for(var i=0;i<lenght;i++){
				Gizmos.DrawIcon(points[i].position,"icon_spawnpoint.tif", false);
			}
		}
	}
}
