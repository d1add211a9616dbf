using UnityEngine;

/// <summary>
/// Simple script that sets the active status of the specified target on click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// state chooses activating or deactivating. With no target nothing happens.
	/// </summary>
	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
