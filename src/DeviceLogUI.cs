/*
 * Holds only a UI Text reference, assigned in the Inspector.
 */
using UnityEngine;

public class DeviceLogUI : MonoBehaviour
{

	public UnityEngine.UI.Text textUI;
}
