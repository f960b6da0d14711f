/*
 * Keeps a copy of this object at the point of a polyline that is nearest the audio listener, so
 * the sound seems to come from the closest spot on the path. Start clones the object as a child
 * and disables the original AudioSource, so only the clone plays. Each frame find_closest_point
 * checks every segment and moves the clone there.
 */
using UnityEngine;
using System.Collections.Generic;

public class curve_sound : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	GameObject fake_audio_emitter;
	public GameObject audio_listener;
	
	// renvoie le point le plus proche et la distance au carré.
	Vector4 find_dist_point_segment ( Vector3 point, Vector3 A, Vector3 B)
	{
		Vector3 AB = (B - A);
		Vector3 AP = (point - A);
		// t is the projection of the point onto AB, scaled by AB's squared length. For A=(0,0,0),
		// B=(10,0,0) and point (4,3,0): t=40, d2=100, coef=0.4, which gives (4,0,0) with w=9.
		float t = Vector3.Dot( AP, AB );
		
		if(t<=0)
		{
			return new Vector4(A.x,A.y,A.z,AP.sqrMagnitude);
		}
		
		float d2= Vector3.Dot(AB,AB);
		if(d2<=t)
		{
			return new Vector4(B.x,B.y,B.z,(point-B).sqrMagnitude);
			
		}
		
		float coef = t/d2 ;
		Vector3 posresult =  A + coef*(AB) ;
		
		return new Vector4(posresult.x,posresult.y,posresult.z,  (point -posresult).sqrMagnitude);
	}
	
	public Vector4 find_closest_point(Vector3 listener_pos)
	{
		// With no points, the result is the zero vector with w 0.
		Vector4 closest=Vector4.zero;
		
		if(points.Count>1)
		{
			closest.w= 9999999f;
			
			Vector4 candidate;
			Vector3 before_point;
			
			before_point=points[0];
			for(int i=1;i<points.Count;i++)
			{
				candidate =find_dist_point_segment(listener_pos,before_point,points[i]);
				
				if(candidate.w<closest.w)
				{
					closest=candidate;
				}
				
				before_point=points[i];
				
			}
			
			return closest;
			
		}
		if(points.Count==1)
		{
			return new Vector4(points[0].x,points[0].y,points[0].z,(listener_pos-points[0]).sqrMagnitude);
		}
		
		return closest;
	}
	
	
	void Start ()
	{
		if(GetComponent<AudioSource>()==null)
		{
			// Nothing to place without a sound: Update stays off.
			enabled=false;
			return;		
		}
		
		// The clone copies the enabled state, so its own curve_sound starts disabled and never
		// clones itself.
		enabled=false;
		fake_audio_emitter=(GameObject)Instantiate(gameObject);
		enabled=true;
		fake_audio_emitter.name= "Fake_audio_emitter";
		fake_audio_emitter.transform.parent= transform;
		fake_audio_emitter.transform.position= Vector3.zero;
		
		GetComponent<AudioSource>().enabled=false;
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// releve les coordonnes, et place sur la courbe le point le plus proche, l'auditeur
		if(audio_listener!=null)
		{
			// The cast to Vector3 drops w, the squared distance.
			fake_audio_emitter.transform.position= (Vector3) find_closest_point(audio_listener.transform.position);
		}
		else
			print("erreur: Audio-listenner=NULL");
		
	}
}
