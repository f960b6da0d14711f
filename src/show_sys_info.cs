/*
 * Fills the attached UI Text once at Start with a French-labelled hardware report from SystemInfo.
 * It lists the operating system, CPU type and core count, system memory, graphics vendor, device,
 * memory and API version, shader level, shadow and image effect support, and render target count.
 */
using UnityEngine;
using UnityEngine.UI;

public class show_sys_info : MonoBehaviour {
	
	void Start () {
		// graphicsShaderLevel is divided by 10, so a level of 30 displays as 3.
		this.GetComponent<Text>().text = 
		"Système : " + SystemInfo.operatingSystem +
		"\nCPU : " + SystemInfo.processorType +
		"\nNb CPUs cores: " + SystemInfo.processorCount +
		"\nMémoire système : " + SystemInfo.systemMemorySize + " Mo" +
		"\n-------------------------------------" +
		"\nCarte Graph. : " + SystemInfo.graphicsDeviceVendor + " ---> " + SystemInfo.graphicsDeviceName +
		"\nMem video totale : " + SystemInfo.graphicsMemorySize + " Mo" +
		"\n-------------------------------------" +
		"\nVersion API graph. : " + SystemInfo.graphicsDeviceVersion +
		"\nVersion shaders : " + SystemInfo.graphicsShaderLevel / 10f +
		"\nOmbres supportées ? : " + ((SystemInfo.supportsShadows==true) ? "OUI" : "NON") +
		"\nNb de RenderTarget supporté ? : " + SystemInfo.supportedRenderTargetCount +
		"\nImageEffects supporté ? : " + ((SystemInfo.supportsImageEffects == true) ? "OUI" : "NON");
	}
	
	void Update () {
	
	}
}
