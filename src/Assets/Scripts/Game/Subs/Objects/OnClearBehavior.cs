/*
 * Base for components that act when a question element is cleared; Init hooks ClearAction and
 * ResetAction into the element, and subclasses override them.
 */
using UnityEngine;

public class OnClearBehavior : MonoBehaviour
{
	protected QuestionElement questionElement;

	public void Init(QuestionElement pElement) {
		this.questionElement = pElement;

		this.questionElement.AddOnClearAction(
			ClearAction,
			delegate(GameObject pObject) {
			this.ResetAction(0);
		});
		this.questionElement.AddOnResetAction(this.ResetAction);
	}

	public virtual void ClearAction(GameObject pObject) {

	}

	public virtual void ResetAction(int n) {
		
	}
}
