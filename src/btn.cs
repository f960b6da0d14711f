/*
 * Toggles between a hidden and a shown state through Animator triggers, broadcasting freeze_player
 * true on show and false on hide. With a positive delay, a shown button hides itself once delay
 * seconds pass without a click. Clicks while shown invoke the UnityEvent and restart the
 * countdown. With a delay of 0 or less, a click while shown first sends close_children down each
 * direct child, then hides.
 */
using UnityEngine;
using UnityEngine.Events;


public class btn : MonoBehaviour {
	public bool btn_state;
	
	/// <summary>
	/// Hashed once so SetTrigger does not look up the string on every call.
	/// </summary>
	int trigger_show = Animator.StringToHash("show_btn");
	int trigger_hide = Animator.StringToHash("hide_btn");
	
	bool timer_enabled;
	public UnityEvent func_to_call_when_clicked;
	
	Animator anim;
	GameObject[] children;
	
	public float delay=3f;
	float timer;
	
	void Start () {
		int children_count = 0;
		
		anim = this.gameObject.GetComponent<Animator>();
		// A delay of 0 or less turns off both the auto-hide countdown and the invoke-on-click
		// behaviour.
		timer_enabled = (delay>0f) ? true : false;

		//recuperation des transforms enfants
		Component [] comp = this.gameObject.GetComponentsInChildren( typeof(Transform) , true );

		//Compter les enfants, eviter de se prendre en compte
		foreach(Component c in comp) 
			if (c.gameObject != this.gameObject)
				if (c.gameObject.transform.parent == this.gameObject.transform)
					children_count++;

		// Two passes over the same list: the first counts direct children to size the array, the
		// second fills it. Inactive children are included because of the true argument.
		children = new GameObject[children_count];
		children_count=0;
		
		//recopier les enfants directs
		foreach(Component c in comp) {
			if (c.gameObject != this.gameObject)
				if (c.gameObject.transform.parent == this.gameObject.transform)
					children[children_count++] = c.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the countdown reaches 0 while shown, BTN_clicked sees timer <= 0 and takes the hide
		// branch.
		if (timer_enabled)
			if (timer > 0f) {
				timer -= Time.deltaTime;
			} else {
				if (btn_state) BTN_clicked();
			}
	}
	
	/// <summary>
	/// Receives close_children from a parent btn, so nested shown buttons hide along with the outer
	/// one.
	/// </summary>
	public void close_children() {
		if (btn_state) BTN_clicked();
	}
	
	public void BTN_clicked() {
		//si en etat cache -> effectuer l'action affichage
		if (!btn_state) {
			GlobalMessenger.BroadcastMsg("freeze_player", true);

			anim.SetTrigger(trigger_show);
			btn_state = true;
			timer = delay;
			
		} else { //sinon
			if (!timer_enabled) {
				foreach(GameObject o in children)
					o.BroadcastMessage("close_children", SendMessageOptions.DontRequireReceiver);
				GlobalMessenger.BroadcastMsg("freeze_player", false);
			
				anim.SetTrigger(trigger_hide);
				btn_state = false;
			} else {
				if (timer <= 0f) {
					GlobalMessenger.BroadcastMsg("freeze_player", false);

					anim.SetTrigger(trigger_hide);
					btn_state = false;
				} else {
					func_to_call_when_clicked.Invoke();
					timer = delay;
				}
			}
		} //endif
	}
	
}
