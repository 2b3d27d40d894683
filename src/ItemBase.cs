/*
 * Places the item on the collider below or ahead of it by sphere cast, half a unit above the hit
 * point.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ItemBase : MonoBehaviour {
    float ColliRadius =.2f;
    
	
	public void AlignToTerrain(){
		var forward = new Vector3(0, -1, 0);
		CastToCollider(transform.position,forward, 0,0);  
		
	}
	
	/// <summary>
	/// A maxDistance of 0 or less means unlimited range. On a miss the item moves minDistance along
	/// forward, or stays put if minDistance is 0, as it is in AlignToTerrain.
	/// </summary>
	public void  CastToCollider (Vector3 fromPos , Vector3 forward, float minDistance , float maxDistance)
	{
		RaycastHit rayHit;
		var r = new Ray(fromPos, forward);
		var hit = false;
		if(maxDistance > 0){
			hit = Physics.SphereCast (r,ColliRadius,out rayHit, maxDistance);
		}else{
			hit =  Physics.SphereCast (r,ColliRadius,out rayHit);
		}
        if (hit)
        {
            transform.position = rayHit.point;
            transform.position += Vector3.up.normalized * 0.5f;
        }
        else if (minDistance > 0)
        {
            transform.position = fromPos + forward.normalized * minDistance;
            transform.position += Vector3.up.normalized * 0.5f;
        }
    }
}
