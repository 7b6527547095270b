/*
 * Fills one collaboration list row from a ListItem: number, required count, item name, and the
 * serial code or a fallback string when the serial is empty. If the item carries an image URL, the
 * name gets an underline sized to the rendered text and acts as a button. That button tints on
 * press; on release it restores white and hands the item's index string to the callback given to
 * Setup. Without an image URL the underline is hidden.
 */
using UnityEngine;

public class CollaboListItemScript : MonoBehaviour
{
	public TextMesh m_No;
	public TextMesh m_NeedNum;
    public TextMesh m_ItemName;
    public TextMesh m_SerialCode;
    public ButtonScript m_ButtonScript;
    public Transform m_ItemNameUnderline;

    private System.Action<string>	m_ButtonFunc;
	private string UNDERLINE_TAG_START = "<u>";
	private string UNDERLINE_TAG_END = "</u>";

    private void Start()
    {
    }

    public void Setup(CollaboLayerBaseScript.ListItem _item, string _notAchievedString, System.Action<string> _callback)
    {
		m_No.text = _item.ListNo;
		m_NeedNum.text = _item.NeedNumStr;
        m_ItemName.text = _item.ItemName;

		int achieveQuestionNum = GameData.GetClearQuestionNum (GameData.PlayStageIndex);

		m_SerialCode.text = (string.IsNullOrEmpty(_item.SerialCode)) ? _notAchievedString : _item.SerialCode;

		// 錬金マテリアルリンクが指定されている場合
		if (!string.IsNullOrEmpty(_item.ImgUrl)) {
			Vector3 cvec = m_ItemName.GetComponent<Renderer> ().bounds.size;
			// The underline follows the rendered name width: a name 2 units wide puts it at x 1
			// and scales it to 67 across.
			m_ItemNameUnderline.localPosition = new Vector3(cvec.x / 2f, 0f, 0f);
			m_ItemNameUnderline.localScale = new Vector3 (m_ItemName.GetComponent<Renderer> ().bounds.size.x * 33.5f, 1.25f, 1f);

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
    }

    public void OnButtonDown()
    {
		m_ItemName.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
		SpriteRenderer spriteOperate = m_ItemNameUnderline.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xe3 / 255f, 0x00 / 255f, 0x7c / 255f);
    }

    public void OnButtonUp(string _index)
    {
		m_ItemName.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
		SpriteRenderer spriteOperate = m_ItemNameUnderline.gameObject.GetComponent<SpriteRenderer>();
		spriteOperate.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);

		// m_ButtonFunc is assigned only in the image-URL branch of Setup, which is also the only
		// place this handler is wired to the button.
		m_ButtonFunc.Invoke(_index);
    }
}
