/*
 * At start this activates every object in Mobile, whatever platform is running.
 */
using UnityEngine;

public class Platforms : MonoBehaviour
{
	
	public GameObject[] Mobile;
	public GameObject[] Standalone;
	public GameObject[] Webgl;
	
    // Use this for initialization
    void Start()
    {


		if(Mobile!=null)
		{
			foreach(GameObject go in Mobile)
			{
				go.SetActive(true);
			}
		}

    }

}
