/*
 * Flies an object around a home point taken from its parent's position when it starts. Start also
 * copies the parent's tag, detaches from the parent and starts a coroutine that refreshes a random
 * push now and then. Each frame, Update blends damping, that push and a pull toward home into a
 * wanted velocity. It turns the velocity toward that target, banks, moves, switches between fly
 * and glide animations and sometimes plays a clip.
 */
using UnityEngine;
using System.Collections;


public class vol_mouette : MonoBehaviour {

	// Public
	public AudioClip[] sounds = new AudioClip[0];
	public float minSpeed = 10.0f;
	public float turnSpeed = 2.0f;
	public float randomFreq = 2.0f;
	public float randomForce = 5.0f;
	public float toOriginForce = 8.0f;
	public float toOriginRange = 40.0f;
	public float damping = 1.0f;
	public float bankTurn = 45;

	//Private
	private Vector3 origin_pos;
	private Vector3 velocity;
	private Vector3 randomPush;
	private Vector3 originPush;

	public Animation animationComponent;
	private bool gliding;
	private float bank;
	private float speed;
	private float f;
	private float d;
	private float dist;
	private float up;

	private Vector3 forceV;
	private Vector3 wantedVel;
	private Vector3 diff;
	private Vector3 myPosition;

	void Start() {

		// Tag de départ
		gameObject.tag = transform.parent.gameObject.tag;

		// Animations
		animationComponent = GetComponentInChildren<Animation>();
		animationComponent.Blend ("fly");
		animationComponent ["fly"].normalizedTime = Random.value;
		animationComponent ["glide"].speed = 0.001f;

		// Origin
		origin_pos = transform.parent.transform.position;

		// Initial velocity
		transform.parent = null;
		velocity = new Vector3 (0, 0, 20);
		StartCoroutine (UpdateRandom());
	}

	IEnumerator UpdateRandom() {
		while(true) {
			randomPush = Random.insideUnitSphere * randomForce;
			// With randomFreq 2, the wait falls between 1 and 3 seconds.
			yield return new WaitForSeconds (randomFreq + Random.Range (-randomFreq / 2, randomFreq / 2));
		}
	}

	void Update() {
		
		speed = Mathf.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y + velocity.z * velocity.z);
		myPosition = transform.position;

		// Random Origin Force 
		forceV = (origin_pos - myPosition);
		// d is the squared distance, so the division by d and the multiplication by f cancel: the
		// pull is forceV / toOriginRange * toOriginForce and grows with distance. At 40 units with
		// the defaults it has strength 8. At d of 0 the previous push is kept.
		d = forceV.x * forceV.x + forceV.y * forceV.y + forceV.z * forceV.z;
		f = d / toOriginRange;
		if (d > 0)
			originPush = (forceV / d) * f * toOriginForce;


		// Velocity
		wantedVel = velocity + (-velocity * damping + randomPush + originPush) * Time.deltaTime;

		// Bank
		diff = transform.InverseTransformDirection(wantedVel - velocity).normalized;
		bank = Mathf.Lerp(bank, diff.x, Time.deltaTime * .8f);

		// Apply velocity
		velocity = Vector3.RotateTowards(velocity , wantedVel , turnSpeed * Time.deltaTime, 100.0f);
		transform.rotation = Quaternion.LookRotation(velocity);
		transform.Rotate(0.0f, 0.0f, -bank * bankTurn);
		transform.Translate(velocity * Time.deltaTime);

		// Animation
		if (speed > 0) {
			up = (velocity / speed).y;
			// This gap avoids flicker: the object glides once it points down past -0.2 and flies
			// again only after it starts climbing.
			if (gliding && up > 0) {
				gliding = false;
				animationComponent.Blend ("glide", 0, 0.2f);
				animationComponent.Blend ("fly", 1, 0.2f);
			} 
			if (!gliding && up < -0.2f) {
				gliding = true;
				animationComponent.Blend ("glide", 1, 0.2f);
				animationComponent.Blend ("fly", 0, 0.2f);
			}
		}

		// Sound placing
		if (Random.value > 0.9992f && sounds.Length > 0) {
			AudioSource.PlayClipAtPoint(sounds[Random.Range(0, sounds.Length)], myPosition);
		}

	}
}
