/*
 * Hides this object on clear and shows it on reset by switching its sprite renderers and
 * colliders.
 */
using UnityEngine;

public class RemoveOnClear : OnClearBehavior
{
	public GameObject target;

	public override void ClearAction(GameObject pObject) {
		this.SetState(false);
	}
	public override void ResetAction(int n) {
		this.SetState(true);
	}

	private void SetState(bool pIsEnable) {
		// An explicit target wins over the rigidbody's object, which wins over this object.
		GameObject target = this.gameObject;

		Rigidbody2D rigidbody = this.gameObject.GetRigidbody();
		if (rigidbody != null) {
			target = rigidbody.gameObject;
		}

		if (this.target != null) {
			target = this.target;
		}

		SpriteRenderer[] renderers = target.GetComponentList<SpriteRenderer>();
		Collider2D[] colliders = target.GetComponentList<Collider2D>();

		foreach (var current in renderers) {
			current.enabled = pIsEnable;
		}

		foreach (var current in colliders) {
			current.enabled = pIsEnable;
		}
	}
}
