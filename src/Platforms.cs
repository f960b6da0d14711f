/*
 * At start this activates the objects listed for the running platform: Mobile on a mobile platform,
 * else Webgl on WebGL, else Standalone.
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


		GameObject[] for_platform = Standalone;
		if(Application.isMobilePlatform)
			for_platform = Mobile;
		else if(Application.platform == RuntimePlatform.WebGLPlayer)
			for_platform = Webgl;

		if(for_platform!=null)
		{
			foreach(GameObject go in for_platform)
			{
				go.SetActive(true);
			}
		}

    }

}
