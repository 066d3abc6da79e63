/*
 * Swaps the sprite when the player touches it; once the player leaves contact, destroys every
 * listed object, which may be components or GameObjects, and then this component.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BananaType2 : MonoBehaviour {

	[SerializeField]
	private Sprite offSprite;

	[SerializeField]
	private Object[] destroyObj;

	void OnEnable () {
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (false == collision.gameObject.tag.Equals("Player"))
			return;

		gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		if (false == collision.gameObject.tag.Equals("Player"))
			return;

		foreach (Object obj in destroyObj)
		{
			Destroy(obj);
		}

		Destroy(this);
	}
}
