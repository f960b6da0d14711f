/*
 * Holds a point list, a master object and an array of clones; its two helper methods always return
 * zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class spline_go_placer : MonoBehaviour
{
	 
	public List<Vector3> points = new List<Vector3>();

	public GameObject master_GO;
	public GameObject[] gos_clones;
	
	float find_dist_point_segment(Vector3 point, Vector3 A, Vector3 B)
	{
		return 0;
	}
	
	int find_closest_point(Vector3 listener_pos)
	{
		int result=0;
		
		return result;
	}
	
}
