/*
 * Swaps the sprite when the player touches it; when the player leaves contact, destroys hideMech,
 * enables showMech and removes this component so the exchange happens once.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BananaType1 : MonoBehaviour {

	[SerializeField]
	private Sprite offSprite;

	[SerializeField]
	private CollisionMechanic hideMech;

	[SerializeField]
	private CollisionMechanic showMech;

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

		Destroy(hideMech);
		showMech.enabled = true;
		Destroy(this);
	}
}
