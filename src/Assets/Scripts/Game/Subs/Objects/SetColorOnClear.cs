/*
 * Tints a target's sprite renderers on clear and restores the colour recorded at Start on reset.
 */
using UnityEngine;

public class SetColorOnClear : OnClearBehavior
{
	public Color color;
    public GameObject target;
	private Color mInitialColor;

	public override void ClearAction(GameObject pObject) {
		this.SetColor(color);
	}

	public override void ResetAction(int n) {
		this.SetColor(this.mInitialColor);
	}

	private void SetColor(Color pColor) {
		SpriteRenderer[ ] renderers = target.GetComponentList<SpriteRenderer>();
		foreach (var renderer in renderers) {
			renderer.color = pColor;
		}
	}

	/// <summary>
	/// Without an explicit target, the rigidbody's object is used, or this object if there is no
	/// rigidbody; the first renderer's colour becomes the reset colour.
	/// </summary>
	private void Start() {
        if (target == null) {
            Rigidbody2D rigidbody = this.gameObject.GetRigidbody();
            if (rigidbody != null) {
                target = gameObject.GetRigidbody().gameObject;
            } else {
                target = gameObject;
            }
        }
		SpriteRenderer renderer = target.GetComponentList<SpriteRenderer>()[0];
		if (renderer != null) {
			mInitialColor = renderer.color;
		}
	}
}
