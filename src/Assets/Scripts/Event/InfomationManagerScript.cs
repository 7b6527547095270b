/*
 * Collects notice URLs and shows them one after another in a single popup window.
 * SetInfomationList sorts the incoming entries by priority and appends their URLs.
 * InfomationNotificationPopup later loads and instantiates the popup asset, then starts a
 * coroutine that opens each URL and waits for the popup's IsEnd before opening the next. When
 * every URL has been shown, the asset reference is released and the popup destroyed, which turns
 * IsInfomationPopupDraw back to false so callers can poll it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jp.co.zenvelia.resman.res;

/// <summary>
/// タイトル時にお知らせ情報のポップアップを表示する
/// </summary>
public class InfomationManagerScript : SingletonScript<InfomationManagerScript> {

	/// <summary>
	/// お知らせポップアップオブジェクト
	/// </summary>
	private CollaboPopupWindow m_InfomationPopup;
	/// <summary>
	/// お知らせポップアップに表示するURLリスト
	/// </summary>
	private List<string> m_UrlList;

	GameAsset m_CollaboPopupWindowAsset;

	public bool IsInfomationPopupDraw
	{
		// True from instantiation in InfomationNotificationPopup until InfomationNotificationDraw
		// destroys the popup.
		get { return m_InfomationPopup != null; }
	}

	void Awake()
	{
		// A duplicate instance destroys its own object, so only the singleton survives scene
		// loads.
		if(this != SingletonScript<InfomationManagerScript>.Instance )
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);

		m_InfomationPopup = null;
		m_UrlList = new List<string>();
	}
	
	/// <summary>
	/// プッシュ通知情報リストからURLを取得し、優先順位順にリスト化する
	/// </summary>
	/// <param name="_list">プッシュ情報リスト</param>
	public void SetInfomationList(List<object> _list)
	{
		if (_list == null)
		{
			return;
		}

		// リストの優先度でソート
		_list.Sort((object a, object b) => {
			Dictionary<string, object> _a = a as Dictionary<string, object>;
			Dictionary<string, object> _b = b as Dictionary<string, object>;
			// Sorts in ascending order, so an entry with priority 1 comes before one with priority
			// 3. Each entry must be a dictionary holding a long under "priority" and a string
			// under "url".
			return (int)((long)_a["priority"]) - (int)((long)_b["priority"]);
		});

		// URLリストを作成
		foreach (object item in _list)
		{
			Dictionary<string, object> _item = item as Dictionary<string, object>;
			// URLs are appended after whatever the list already holds.
			m_UrlList.Add ((string)_item["url"]);
		}
	}

	/// <summary>
	/// インスタンス化した情報コレクトウィンドウに情報をセットし、
	/// お知らせを表示させる。
	/// 情報全てをポップアップさせたら、CollaboPopupWindowのインスタンスを破棄する。
	/// </summary>
	public void InfomationNotificationPopup()
	{
		// Only one popup sequence can run at a time.
		if (m_InfomationPopup != null)
		{
			return;
		}

		if (m_UrlList.Count <= 0)
		{
			return;
		}

		if (GameData.IsReviewMode){
			return;
		}

		m_CollaboPopupWindowAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.CollaboPopupWindow));
		GameObject _popupObj = GameObject.Instantiate(m_CollaboPopupWindowAsset.Asset as GameObject) as GameObject;

		m_InfomationPopup = _popupObj.GetComponent<CollaboPopupWindow>();

		StartCoroutine("InfomationNotificationDraw");
	}

	/// <summary>
	/// 情報を優先度順にポップアップで表示する
	/// </summary>
	/// <returns>The notification draw.</returns>
	IEnumerator InfomationNotificationDraw()
	{
		foreach (var _url in m_UrlList)
		{
			m_InfomationPopup.OpenURL (_url);
			// The nested coroutine polls IsEnd every frame, so the next URL opens only after the
			// current one has finished.
			yield return StartCoroutine("WaitPopupWindow");
		}
		m_CollaboPopupWindowAsset = AssetLoadManager.Instance.ReleaseAssetRef (m_CollaboPopupWindowAsset);
		GameObject.Destroy(m_InfomationPopup.gameObject);
		m_InfomationPopup = null;
	}

	IEnumerator WaitPopupWindow()
	{
		while (!m_InfomationPopup.IsEnd) {
			yield return null;
		}
	}
}
