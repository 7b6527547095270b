/*
 * Base row script for serial-code lists. Setup writes the same fields as a plain collaboration row
 * and can turn the item name into a pressable link. When a serial was supplied, it also underlines
 * the serial code and makes it a second button. The name button reports the item index string to
 * the Setup callback on release, while the serial button copies the shown serial to the clipboard
 * and shows a confirmation alert. Setup and the name handlers are virtual so derived rows can
 * change them.
 */
using UnityEngine;

public class SerialListBaseScript : MonoBehaviour {
	public TextMesh m_No;
	public TextMesh m_NeedNum;
	public TextMesh m_ItemName;
	public TextMesh m_SerialCode;
	public ButtonScript m_ButtonScript;
	public Transform m_ItemNameUnderline;

	public GameObject m_SerialUnderLine;
	public ButtonScript m_SerialButton;

	private System.Action<string> m_ButtonFunc;

	protected string UNDERLINE_TAG_START = "<u>";
	protected string UNDERLINE_TAG_END = "</u>";

	protected virtual void Start() {
	}

	public virtual void Setup(CollaboLayerBaseScript.ListItem _item, string _notAchievedString, System.Action<string> _callback) {
		m_No.text = _item.ListNo;
		m_NeedNum.text = _item.NeedNumStr;
		m_ItemName.text = _item.ItemName;
		m_SerialCode.text = (string.IsNullOrEmpty(_item.SerialCode)) ? _notAchievedString : _item.SerialCode;

		// 錬金マテリアルリンクが指定されている場合
		if (!string.IsNullOrEmpty(_item.ImgUrl)) {
			Vector3 cvec = m_ItemName.GetComponent<Renderer> ().bounds.size;
			m_ItemNameUnderline.localPosition = new Vector3(cvec.x / 2f, 0f, 0f);
			Vector3 tvec = m_ItemName.GetComponent<Renderer> ().bounds.size;
			// The scale is the rendered name width times 33.5, so a name 2 units wide gives an
			// underline scale of 67.
			m_ItemNameUnderline.localScale = new Vector3 (tvec.x * 33.5f, 1.25f, 1f);

			m_ButtonFunc = _callback;
			m_ButtonScript.Params = _item.Index.ToString();
			m_ButtonScript.CallbackMouseDown = OnButtonDown;
			m_ButtonScript.CallbackParams = OnButtonUp;
			var boxColl = m_ButtonScript.gameObject.AddComponent<BoxCollider2D>();
			boxColl.offset = new Vector2(boxColl.offset.x, 0.25f);		// オフセット調整
			boxColl.size = new Vector2(boxColl.size.x, boxColl.size.y / 2f);	// サイズ半分
		}
		// 錬金マテリアルリンクがない
		else {
			m_ItemNameUnderline.gameObject.SetActive(false);
		}

		// シリアルがある場合
		if(m_SerialCode.text != _notAchievedString) {
			m_SerialUnderLine.SetActive(true);

			Vector3 svec = m_SerialCode.GetComponent<Renderer>().bounds.size;
			m_SerialUnderLine.transform.localPosition = new Vector3(svec.x / 2f,  -0.07f, 0f);
			m_SerialUnderLine.transform.localScale = new Vector3(m_SerialCode.GetComponent<Renderer>().bounds.size.x * 33.5f, 1.25f, 1f);

			m_SerialButton.Params = _item.Index.ToString();
			m_SerialButton.CallbackMouseDown = SerialButtonDown;
			m_SerialButton.CallbackParams = SerialButtonUp;
			// Both button colliders are added at runtime, so each button responds only after its
			// branch here has run; the height is halved and the centre set at 0.25.
			var boxColl2 = m_SerialButton.gameObject.AddComponent<BoxCollider2D>();
			boxColl2.offset = new Vector2(boxColl2.offset.x, 0.25f);		// オフセット調整
			boxColl2.size = new Vector2(boxColl2.size.x, boxColl2.size.y / 2f);	// サイズ半分
		}
		// シリアルがない
		else {
			m_SerialUnderLine.SetActive(false);
		}
	}

	public virtual void OnButtonDown() {
		m_ItemName.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
		SpriteRenderer spriteOperate = m_ItemNameUnderline.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
	}

	public virtual void OnButtonUp(string _index) {
		m_ItemName.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
		SpriteRenderer spriteOperate = m_ItemNameUnderline.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);

		m_ButtonFunc.Invoke(_index);
    }

	private void SerialButtonDown() {
		m_SerialCode.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
		SpriteRenderer spriteOperate = m_SerialUnderLine.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
	}

	private void SerialButtonUp(string _index) {
		m_SerialCode.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
		SpriteRenderer spriteOperate = m_SerialUnderLine.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);

		// This copies whatever m_SerialCode shows, and Setup wires this handler only when that
		// text is a real serial.
		UtilityPlugin.CopyClipBoard(m_SerialCode.text);
		SNSManager.AlertView("コピー", "シリアルコードをコピーしました");
	}
}
