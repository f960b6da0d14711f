/*
 * Broadcasts its GameObject to children through identify_asker, then relays disable_item only
 * while is_enabled and enable_item only while not. set_state maps -1 and 1 onto is_enabled.
 */
using UnityEngine;

public class unified_perf_twinker : MonoBehaviour {

	public float greed_in_ms = 10f;

	public bool is_enabled = true;

	// Use this for initialization
	void Start () {
		BroadcastMessage("identify_asker", gameObject);
	}

	public void set_state(int s)
	{
		if (s==-1)
			is_enabled = false;
		else if (s==1)
			is_enabled = true;
		
	}
	
	public void disable()
	{
		if (!is_enabled)
			return;
		
		BroadcastMessage("disable_item");
	}
	
	public void enable()
	{
		if (is_enabled)
			return;
		
		BroadcastMessage("enable_item");
	}
}
