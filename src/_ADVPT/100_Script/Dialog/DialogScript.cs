/*
 * Dialog component that fills a prebuilt hierarchy with a message, an icon and one or two text
 * buttons. Awake caches the root transform, the text mesh at root/text and the root used as the
 * title. A SetDialog overload then lays out the text and icon, offsets the title, and spawns
 * buttons from UI assets, each wired to its callback and put on the named layer. OnDestroy
 * releases whichever button assets were loaded.
 */
using System;
using UnityEngine;
using jp.co.zenvelia.resman.res;

/**
 * 汎用ダイアログスプリクト
 */
public class DialogScript : MonoBehaviour
{
	public Transform	m_IconTrans;

	private Transform	m_SelfTrans;
	private Transform	m_TitleTrans;
	private TextMesh	m_TextMesh;

	private GameAsset m_TextButtonBigAsset;
	private GameAsset m_TextButtonAsset;
	private AssetLoadManager loadManager;

	public DialogScript () {
	}

	 private void Awake()
	{
		m_SelfTrans = transform;
		m_TextMesh = m_SelfTrans.FindChild("root/text").gameObject.GetComponent<TextMesh>();
		m_TitleTrans = m_SelfTrans.FindChild ("root");
		loadManager = AssetLoadManager.Instance;
	}

	// Use this for initialization
	void Start()
	{
	}

	//--------------------
	// ボタンが１つのダイアログ
	//--------------------
	public void SetDialog(string _text, float _ofsX, string _okText, System.Action _okFunc, string _layer)
	{
        m_TextMesh.text = _text;
		m_TextMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		//===================================
		// テキスト＋アイコン全体で中央に表示しなおす
		//===================================
		Vector3 pos = m_TextMesh.transform.localPosition;
		SpriteRenderer r = m_IconTrans.gameObject.GetComponent<SpriteRenderer> ();
		// Moves the text right by half the icon width, then the icon left in world space by half
		// the text width plus 0.5, centering the pair; both shifts are relative, so a second call
		// on the same dialog moves them again.
		pos.x += r.GetComponent<Renderer>().bounds.size.x / 2f;
		m_TextMesh.transform.localPosition = pos;
		float w = m_TextMesh.GetComponent<Renderer>().bounds.size.x / 2f;
		var ipos = Vector3.zero;
		ipos.x = w + 0.5f;
		m_IconTrans.position -= ipos;
		//===================================


		pos = m_TitleTrans.position;
		// In this overload the offset moves the whole root horizontally.
		pos.x += _ofsX;
		m_TitleTrans.position = pos;

		m_TextButtonBigAsset = loadManager.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TextButtonBig));
		GameObject	go = (GameObject.Instantiate(m_TextButtonBigAsset.Asset as GameObject) as GameObject);
		go.transform.parent = m_SelfTrans;
		pos = go.transform.position;
        // The single button keeps the prefab's x and sits at a fixed world height of -3.3.
        pos.y = -3.3f;
		go.transform.position = pos;
		int layerNo = LayerMask.NameToLayer(_layer);
		go.layer = layerNo;

		var buttonScript = go.GetComponent<ButtonScript>();
		buttonScript.Callback = _okFunc;
		buttonScript.SetButtonText(_okText);
	}
	//-----------------------
	// ボタンが２つのダイアログ
	//-----------------------
    public void SetDialog(string _text, float _ofsY, string _yesText, string _noText, System.Action _yesFunc, System.Action _noFunc, string _layer)
    {

        m_TextMesh.text = _text;
		m_TextMesh.GetComponent<Renderer>().sortingOrder = InputManagerScript.DIALOG_ORDER_IN_LAYER;

		//===============
		// テキスト中央表示
		//===============
		Vector3 pos = m_TextMesh.transform.localPosition;
		SpriteRenderer r = m_IconTrans.gameObject.GetComponent<SpriteRenderer> ();
		pos.x += r.GetComponent<Renderer>().bounds.size.x / 2f;
		m_TextMesh.transform.localPosition = pos;
		float w = m_TextMesh.GetComponent<Renderer>().bounds.size.x / 2f;

		var ipos = Vector3.zero;
		ipos.x = w + 0.5f;
		m_IconTrans.position -= ipos;

		// タイトル位置調整
		var _pos = m_TitleTrans.position;
		// In this overload the offset is vertical.
		_pos.y += _ofsY;
		m_TitleTrans.position = _pos;

		m_TextButtonAsset = loadManager.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.TextButton));

		// Spawns one button at world x _x and y -3.3; it reuses the captured _pos local as
		// scratch, which no longer matters once the title has been placed.
		Action<float, string, System.Action> f = (_x, _t, _f) =>
        {
		    GameObject	go = (GameObject.Instantiate(m_TextButtonAsset.Asset as GameObject) as GameObject);
			go.transform.parent = m_SelfTrans;
			_pos = go.transform.position;
			_pos.x = _x;
			_pos.y = -3.3f;
			go.transform.position = _pos;
			int layerNo = LayerMask.NameToLayer(_layer);
			go.layer = layerNo;

		    var buttonScript = go.GetComponent<ButtonScript>();
		    buttonScript.Callback = _f;
		    buttonScript.SetButtonText(_t); 
		};


		// Yes goes left and no goes right, symmetric about x = 0.
		f.Invoke(-3.0f, _yesText, _yesFunc);
		f.Invoke( 3.0f, _noText, _noFunc);
    }

	private void OnDestroy()
	{
		// Each reference is released only if its SetDialog overload ran; the value returned by
		// ReleaseAssetRef is stored back.
		if(m_TextButtonAsset != null) {
			m_TextButtonAsset = loadManager.ReleaseAssetRef (m_TextButtonAsset);
		}
		if(m_TextButtonBigAsset != null) {
			m_TextButtonBigAsset = loadManager.ReleaseAssetRef (m_TextButtonBigAsset);
		}
	}
}
