/*
 * Each frame this checks how bright the ambient light is. When the grayscale value crosses 0.2, it
 * sends say_we_are_at_night once to every listed object, with false when the light goes below 0.2
 * and true when it comes back up.
 */
using UnityEngine;

public class nightNday_setter : MonoBehaviour
{
	public GameObject[] objects_to_call;
	
	
	public bool daytime=true;
	// Use this for initialization
	void Start ()
	{
		
	}

	void Update ()
	{
		if(RenderSettings.ambientLight.grayscale<0.2f)
		{
			if(daytime)
			{
				daytime=false;
				foreach(GameObject go in objects_to_call)
				{
					go.SendMessage("say_we_are_at_night",false);
				}
			}		
		}
		else
		{
			if(!daytime)
			{
				daytime=true;
				foreach(GameObject go in objects_to_call)
				{
					go.SendMessage("say_we_are_at_night",true);
				}
			}		
		}
		
	}
	
}
