/*
 * Tints one field wall, chosen by FieldType and found by tag, on clear and sets it back to white
 * on reset.
 */
using UnityEngine;


public class SetFieldColorOnClear : OnClearBehavior
{
	public Color color;
	public FieldController.FieldType field;

	private GameObject mField;

	public override void ClearAction(GameObject pObject) {
		this.SetColor(color);
	}

	public override void ResetAction(int n) {
		this.SetColor(Color.white);
	}

	private void SetColor(Color pColor) {
		mField.GetComponent<SpriteRenderer>().color = pColor;
	}

	/// <summary>
	/// The wall is looked up once at Start and starts white, which matches the reset colour.
	/// </summary>
	private void Start() {
		switch (field) {
			case FieldController.FieldType.Bottom:
			mField = GameObject.FindGameObjectWithTag("field_bottom");
			break;
			case FieldController.FieldType.Left:
			mField = GameObject.FindGameObjectWithTag("field_left");
			break;
			case FieldController.FieldType.Right:
			mField = GameObject.FindGameObjectWithTag("field_right");
			break;
		}
		this.SetColor(Color.white);
	}
}
