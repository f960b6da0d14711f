/*
 * Each frame, moves this object to the main camera's position mirrored across y = 0 and re-renders
 * the attached probe there.
 */
using UnityEngine;

public class refl_prob : MonoBehaviour
{
	ReflectionProbe probe;

	void Awake()
	{
		probe = GetComponent<ReflectionProbe>();
	}

	void Update()
	{
		transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y*-1, Camera.main.transform.position.z);
		probe.RenderProbe ();
    }
}
