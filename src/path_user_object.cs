/*
 * Ties a GameObject to a path position, a point index, a height, a direction and a step, with fields
 * that store intermediate curve terms.
 */
using UnityEngine;

[System.Serializable]
public class path_user_object
{
	public GameObject GO;
	public float pos_on_path;
	public int previous_current_point;
	public Vector3 curve_tangent_and_speed_compensator;
	public float path_user_height;
	public bool go_fwd = true;
	public float moving_step;
	// curves declarations stackcalc optimisation
	public Vector3 b;
	public float u,uu,uuu;
	public Vector3 factor1,factor2,factor3;
}
