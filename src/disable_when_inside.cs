/*
 * When the say_we_are_inside message passes true, this hides the renderer, and also the collider
 * if also_set_collider is set; passing false shows them again.
 */
using UnityEngine;

public class disable_when_inside : MonoBehaviour
{
	public bool also_set_collider = true;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void say_we_are_inside(bool inside)
	{
		if(inside)
		{
			GetComponent<Renderer>().enabled=false;
			if(also_set_collider)
			{
				GetComponent<Collider>().enabled=false;
			}
		}
		else
		{
			GetComponent<Renderer>().enabled=true;
			if(also_set_collider)
			{
				GetComponent<Collider>().enabled=true;
			}
		}
	}

}
