/*
 * In edit mode, logs one text line per child transform for a segment from that child to the next,
 * the last wrapping to the first, so the children trace a closed outline. World x and z become the
 * 2D coordinates, and the component disables itself after that single pass.
 */
using UnityEngine;


[ExecuteInEditMode]
public class PolygonDrawTool : MonoBehaviour {
	private float radius;
	
	// Update is called once per frame
	void Update () {
		string local_radius = "segement_radius:=";
		local_radius += radius.ToString()+"\n";
		
		string radius_radlabel = "segement_radius";
		string full_output = string.Empty;
		full_output += local_radius;
		
		Transform parent_transform = transform;
		for(int i=0; i<(parent_transform.childCount); i++)
		{
			Transform t1 = parent_transform.GetChild(i);
			Transform t2 = ((i+1) < parent_transform.childCount)? parent_transform.GetChild(i+1) : parent_transform.GetChild(0);
			
			full_output += "\tStaticWorld.AddShape(chipmunk.NewSegment( "+"vect"+"."+"Vect{";
			full_output += t1.position.x+","+t1.position.z+"}"+", "+"vect"+"."+"Vect"+"{";
			full_output += t2.position.x+","+t2.position.z;
			full_output += "},"+radius_radlabel+"))\n";
		
		}
		Debug.Log(full_output);
		
		this.enabled = false;
	}
}
