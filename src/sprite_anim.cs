using UnityEngine;
using System.Collections;

class sprite_anim : MonoBehaviour {
	
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10;
	public bool play_reverse;
	public int nb_frames;
	public int start_index;

	private int index;
	private bool start_done;
	// Use this for initialization
	void Start () {
		//do the tiling
		Vector2 _tiling = new Vector2 (1.0f/columns, 1.0f/rows);
		GetComponent<Renderer> ().sharedMaterial.SetTextureScale ("_MainTex", _tiling);

		// On positionne le premier index
		index = start_index;

		// On définit le nombre de frame par défaut
		if (nb_frames == 0)
			nb_frames = rows * columns;

		start_done = true;

		// On lance !
		if (play_reverse)
			StartCoroutine (updateTilingRewind ());
		else
			StartCoroutine (updateTiling ());
	}

	void OnEnable() {
		if (start_done) {
			if (play_reverse)
				StartCoroutine (updateTilingRewind ());
			else
				StartCoroutine (updateTiling ());
		}
	}

	//updates the texture tiling and offset by going through the tiles one by one
	//based on the time passed
	IEnumerator updateTiling () {
		while (true) {

			// Incrément frame
			index ++;
			if (index >= nb_frames)
				index = 0;

			Vector2 offset = new Vector2 ((float)index / columns - index / columns, //x index
				(float)(index / columns) / rows); // y index
			
			GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);

			yield return new WaitForSeconds (1.0f / framesPerSecond);

		}

	}

	IEnumerator updateTilingRewind () {
		while (true) {

			// Incrément frame
			index ++;
			if (index >= nb_frames)
				index = 0;

			Vector2 offset = new Vector2 ((float)index / columns - index / columns, //x index
				(1 - (float)(index / columns) / rows) - 1.0f / rows); // y index
			
			GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);

			yield return new WaitForSeconds (1.0f / framesPerSecond);

		}

	}

}
