/*
 * Holds a handle position together with diam and tim values.
 */
using UnityEngine;

[System.Serializable]
public class spline_handle
{
	public Vector3 handle;
	public float diam;
	public float tim;
}
