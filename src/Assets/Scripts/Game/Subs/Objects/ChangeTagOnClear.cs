/*
 * Sets a target's tag on clear and restores the tag it had at Awake on reset.
 */
using UnityEngine;

public class ChangeTagOnClear : OnClearBehavior
{
	public GameObject target;
	/// <summary>
	/// This field hides Component.tag, so ClearAction writes the configured value.
	/// </summary>
	public string tag = "Untagged";
	private string initialTag;

	public override void ClearAction(GameObject pObject) {
		this.target.tag = tag;
	}

	public override void ResetAction(int n) {
		this.target.tag = this.initialTag;
	}

	private void Awake() {
		if (target == null) {
			target = gameObject;
		}
		initialTag = target.tag;
	}
}
