/*
 * Fades the assigned material's colour between an inside and an outside colour. say_we_are_inside,
 * reached by message, picks the target, and Update lerps toward it each frame.
 */
using UnityEngine;

public class change_mat_when_inside : MonoBehaviour {
	
	public Material mat;

	public Color ColorWhenIn;
	public Color ColorWhenOut;
	Color target_color;

	public float ColorChangeSpeed=1f;
		
	void Start () {
		target_color = ColorWhenOut;
	}
	
	void say_we_are_inside(bool inside) {
		if (inside) {
			target_color = ColorWhenIn;
		} else {
			target_color = ColorWhenOut;
		}
	}

	void Update() {
		if (mat.color != target_color) 
			mat.color = Color.Lerp(mat.color, target_color, Time.deltaTime * ColorChangeSpeed);	
	}

}
