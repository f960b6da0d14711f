/*
 * Stores a terrain reference, a list of points and a list of flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class terrain_points : MonoBehaviour
{
	public Terrain T;
	public List<bool> show_handles = new List<bool>();
	public List<Vector3> points = new List<Vector3>();

}
