/*
 * Runs the day and night cycle. Every 0.5 s it reads time_of_day from the global_settings_script
 * on "_App_and_UI_control" and does nothing more if the hour has not changed. Otherwise it
 * switches the sun and moon lights on or off. Inside each light's window, it sets intensity and
 * colour from a clipped sine arc. It then derives gray ambient and fog levels, rotates this object
 * 15 degrees per hour, and picks one of four skybox materials, tinting it with an alpha taken from
 * that slot's fade curve.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class jour_nuit : MonoBehaviour {
	
	private global_settings_script global_data;
	public float heure;
	private float previous_heure;
	
	public float angle_azimuth;
	public Light light_soleil;
	public Light light_lune;
	public AnimationCurve courbe_spread_fog;
	public Color ambient_etoiles;
	public float heure_nuit;

	public Material skybox_0_6;
	public Material skybox_6_12;
	public Material skybox_12_17;
	public Material skybox_17_24;

	public AnimationCurve fondu_nuit_matin;
	public AnimationCurve fondu_matin_jour;
	public AnimationCurve fondu_jour_soir;
	public AnimationCurve fondu_soir_nuit;

	private float index_courbe;
	public float lever_soleil = 6f;
	public float coucher_soleil = 18f;
	public float slope_luminosite_soleil = 0.1f;
	public float intensite_soleil_zenith = 1f;
	public float lever_lune = 18f;
	public float coucher_lune = 4f;
	public float slope_luminosite_lune = 0.2f;
	public float intensite_lune_zenith = 1f;
	public float facteur_spread_amb_light = 1f;


	public float heure_matin = 5.83f;
	public float heure_jour = 12f;
	public float heure_soir = 17f;

	private Color C = Color.white;

	// Use this for initialization
	void Start () {
		
		GameObject go = GameObject.Find("_App_and_UI_control");
		global_data = go.GetComponent<global_settings_script>();
		previous_heure = 0f;
		StartCoroutine(update_night_and_day_main_loop(0.5f));
	}

	float calc_index_zero_a_pi(float heure_du_jour, float lever, float coucher)
	{
		// Returns 0 outside [lever, coucher) and otherwise maps the window linearly onto 0..π.
		// With 6 and 18, hour 12 gives π/2, the peak of the sine used below.
		if (heure_du_jour < lever || heure_du_jour >= coucher)
			return 0.0f;
		
		return (heure_du_jour - lever) / (coucher - lever) * Mathf.PI;
	}

	float calc_index_zero_a_pi_inv(float heure_du_jour, float lever, float coucher)
	{
		// Handles a window that crosses midnight by shifting hours before noon and coucher by 24.
		// With lever 18 and coucher 4, hour 2 becomes 26 and yields (26 − 18)/10·π = 0.8π, while
		// hours from 12 up to lever give 0.
		if (heure_du_jour < 12)
			heure_du_jour += 24;

		coucher += 24;
		
		if (heure_du_jour < lever || heure_du_jour >= coucher)
			return 0.0f;

		return (heure_du_jour - lever) / (coucher - lever) * Mathf.PI;
	}


	float calcule_intensite_couleur_soleil(float index_curve, float slope)
	{
		float res = Mathf.Sin(index_curve);
		
		// (res + |res|)/2 clips a negative sine to zero, and a small exponent flattens the curve.
		// At sin 0.5, red's 0.08 gives about 0.95 while blue's 0.3 gives about 0.81, so the light
		// turns warmer near rise and set.
		return Mathf.Pow(((res + Mathf.Abs(res)) / 2.0f), slope);
	}
	
	
	IEnumerator update_night_and_day_main_loop(float loop_period)
	{
		while (true){
		yield return new WaitForSeconds(loop_period);
		update_night_and_day();
		}
	}

	void update_night_and_day()
	{
		heure = global_data.time_of_day;
		
		// Is it time to update ? Only occur if time of the day changed
		if (heure == previous_heure)
			return;
		previous_heure = heure;

		if (heure >= lever_soleil && heure < coucher_soleil)
		{
			if (!light_soleil.gameObject.activeSelf)
				light_soleil.gameObject.SetActive(true);

			index_courbe = calc_index_zero_a_pi(heure, lever_soleil, coucher_soleil);
			light_soleil.intensity = calcule_intensite_couleur_soleil(index_curve: index_courbe,
			                                                          slope: slope_luminosite_soleil)
			                         * intensite_soleil_zenith;
			C.r = calcule_intensite_couleur_soleil(index_courbe, 0.08f);
			C.g = calcule_intensite_couleur_soleil(index_courbe, 0.2f);
			C.b = calcule_intensite_couleur_soleil(index_courbe, 0.3f);
			C.a = light_soleil.color.a;
			light_soleil.color = C;

		}
		else
		{
			if (light_soleil.gameObject.activeSelf)
				light_soleil.gameObject.SetActive(false);
			
			light_soleil.intensity = 0.0f;
		}
		
		// The moon test uses || because its window wraps past midnight.
		if (heure >= lever_lune || heure < coucher_lune)
		{
			if (!light_lune.gameObject.activeSelf)
				light_lune.gameObject.SetActive(true);
			
			index_courbe = calc_index_zero_a_pi_inv(heure, lever_lune, coucher_lune);
			light_lune.intensity = calcule_intensite_couleur_soleil(index_courbe, slope_luminosite_lune) * intensite_lune_zenith;
			C.r = calcule_intensite_couleur_soleil(index_courbe, 0.08f);
			C.g = calcule_intensite_couleur_soleil(index_courbe, 0.2f);
			C.b = calcule_intensite_couleur_soleil(index_courbe, 0.3f);
			C.a = light_lune.color.a;
			light_lune.color = C;
		}
		else
		{
			if (light_lune.gameObject.activeSelf)
				light_lune.gameObject.SetActive(false);
			
			light_lune.intensity = 0.0f;
		}
		
		// Ambient is a gray made from the sum of both light intensities, scaled, plus the red
		// channel of ambient_etoiles as a floor.
		C.r = C.g = C.b = (light_soleil.intensity + light_lune.intensity) * facteur_spread_amb_light
                                                    + ambient_etoiles.r;
		RenderSettings.ambientLight = C;
		// The fog gray is the ambient level scaled by the fog curve, which is read at the absolute
		// hour.
		C.r = C.g = C.b = RenderSettings.ambientLight.r * courbe_spread_fog.Evaluate(heure);
		RenderSettings.fogColor = C;
		
		// Mise a jour de l'azimuth
		float azimut = heure * 360f / 24 ;
		// angle_azimuth is a fixed tilt on x, while the hour sets the z angle at 15 degrees per
		// hour, so 6 h gives 90.
		Quaternion qt_azimut = Quaternion.Euler(angle_azimuth, 0f, azimut);
		transform.rotation = qt_azimut;
		
		// Only the alpha of C is changed here, so the tint keeps the fog gray. The first curve is
		// read at the absolute hour and the others at hours elapsed since their slot began. Hours
		// before heure_nuit fall through to the last slot.
		if (heure >= heure_nuit && heure < heure_matin)
		{
			RenderSettings.skybox = skybox_0_6;
			C.a = fondu_nuit_matin.Evaluate(heure);
			skybox_0_6.SetColor("_Tint", C);
			skybox_0_6.SetColor("_FogTint",RenderSettings.fogColor);
		}
		else if (heure >= heure_matin && heure < heure_jour)
		{
			RenderSettings.skybox = skybox_6_12;
			C.a = fondu_matin_jour.Evaluate(heure - heure_matin);
			skybox_6_12.SetColor("_Tint", C);
			skybox_6_12.SetColor("_FogTint",RenderSettings.fogColor);
		}
		else if (heure >= heure_jour && heure < heure_soir)
		{
			RenderSettings.skybox = skybox_12_17;
			C.a = fondu_jour_soir.Evaluate(heure - heure_jour);
			skybox_12_17.SetColor("_Tint", C);
			skybox_12_17.SetColor("_FogTint",RenderSettings.fogColor);
		}
		else
		{
			RenderSettings.skybox = skybox_17_24;
			C.a = fondu_soir_nuit.Evaluate(heure - heure_soir);
			skybox_17_24.SetColor("_Tint", C);
			skybox_17_24.SetColor("_FogTint",RenderSettings.fogColor);
		}
	}
}
