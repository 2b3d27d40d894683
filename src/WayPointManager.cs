/*
 * Indexes this object's descendant transforms by name and by hierarchy order. Because of
 * ExecuteInEditMode, this indexing also runs in the editor.
 */
using UnityEngine;
using System.Collections.Generic;


[
	RequireComponent(typeof(SplineInterpolator)),
	ExecuteInEditMode,
	AddComponentMenu(
	"Racing Game Kit/Waypoint/WayPoint Manager"
	)]
public class WayPointManager : MonoBehaviour {
	
	#region 
	public bool    loop;
	public SpawPointManager spawpoints;
	public Dictionary<string, Transform> dicPointTransformByStr = new Dictionary<string, Transform>();
	public Dictionary<int, Transform> dicPointTransformByInt = new Dictionary<int, Transform>();
	#endregion
	
	
	void Awake()
	{
		Transform[] arr = GetTransforms(gameObject);
		for ( int i = 0 , max = arr.Length ; i < max ; ++i )
		{
			dicPointTransformByInt.Add(i , arr[i] );
		}
		
		
	}
	
	public Transform[] GetTransforms(GameObject gob){
		
		
		var childrens = new List<Component>(gob.GetComponentsInChildren(typeof(Transform)));
		var Objects = childrens.ConvertAll(c=>{ return (Transform)c;});
		// GetComponentsInChildren also returns the object's own transform, which is removed so
		// only descendants remain. Inactive children are not returned.
		Objects.Remove(gob.transform);
		
		foreach ( Transform child in Objects )
		{
			// When names repeat, the first child in hierarchy order is kept.
			if ( !dicPointTransformByStr.ContainsKey(child.gameObject.name) )
			{
				dicPointTransformByStr.Add(child.gameObject.name , child );
			}
		}
		
		return Objects.ToArray();
		
	}
}
