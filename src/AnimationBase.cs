/*
 * Sets every clip of this object's Animation component to the serialized speed each time it is
 * enabled.
 */
using UnityEngine;

public class AnimationBase : MonoBehaviour {

	private Animation animation;
	[SerializeField]
	private float speed = 1.0f;

	void Awake ()
	{
		animation = gameObject.GetComponent<Animation> ();
	}

	void OnEnable ()
	{
		// Awake runs before OnEnable, so this is null only when no Animation component exists.
		if (animation != null)
		{
			foreach (AnimationState state in animation)
			{
				state.speed = speed;
			}
		}
	}
}
