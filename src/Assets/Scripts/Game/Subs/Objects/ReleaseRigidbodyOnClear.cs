/*
 * Makes this object's rigidbody dynamic on clear and kinematic again on reset, and does nothing
 * when there is none.
 */
using UnityEngine;

public class ReleaseRigidbodyOnClear : OnClearBehavior
{
	public override void ClearAction(GameObject pObject) {
		this.SetIsKinematic(false);
	}

	public override void ResetAction(int n) {
		this.SetIsKinematic(true);
	}

	private void SetIsKinematic(bool pIsKinematic) {
		Rigidbody2D rigidbody = this.gameObject.GetRigidbody();
		if (rigidbody != null) {
			rigidbody.isKinematic = pIsKinematic;
		}
	}
}
