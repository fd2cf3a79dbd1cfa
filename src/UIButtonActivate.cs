using UnityEngine;

/// <summary>
/// It is sometimes desirable to simply make it possible for a button to activate another object
/// than trying to rely on having all the objects you'll wish to activate be part of some kind of group.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// A null target is ignored. The state field decides whether the target is activated or
		// deactivated.
		if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
