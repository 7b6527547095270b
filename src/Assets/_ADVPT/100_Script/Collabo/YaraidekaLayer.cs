/*
 * Fills a collaboration layer with serial list items built from dictionary data, sorted by index
 * and stacked downward under ListRoot, while passing start, update and initialize through to the
 * base layer. It also caps typed input at twelve characters, opens a fixed banner link on click,
 * and releases the list-item asset after the base teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using jp.co.zenvelia.utility;
using jp.co.zenvelia.resman.web;
using jp.co.zenvelia.resman.res;
using jp.co.quaritix.util;
using jp.co.lanvivia.physics.menu;

public class YaraidekaLayer : CollaboLayerBaseScript
{
	private	const string BASE_DIR = "Prefab/Collabo/";
	private	const string YARAIDEKA_DIR = BASE_DIR + "Yaraideka/";
	private	const string YARAIDEKA_BANNER_URL = "http://app-adforce.jp/ad/p/r?_site=SITE_ID&_article=ARTICLE_ID&_link=LINK_ID&_image=IMAGE_ID";
	private GameAsset m_YaraidekaSerialListItemAsset;

	public YaraidekaLayer () {
	}

	private void Awake()
	{
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void Initialize(string _json)
	{
		base.Initialize(_json);
	}

	protected override void CreateCollaboListItem(Dictionary<string, object> _bot, Transform _selfTrans)
	{
		var list = _bot["list"] as List<object>;
		list.Sort((_itemA, _itemB) => {
			Dictionary<string, object> dict_a = _itemA as Dictionary<string, object>;
			Dictionary<string, object> dict_b = _itemB as Dictionary<string, object>;

			// Sorts ascending by index. The values are unboxed as long, so an index of any other
			// boxed type throws here. Example: indexes 3 and 1 give 2, so the first item sorts
			// after the second.
			return (int)((long)dict_a["index"] - (long)dict_b["index"]);
		});
		//----------------------------------------------------
		// スプリクトの「SystemAssetsEnum」でリスト項目生成アセットを指定
		//----------------------------------------------------
		m_YaraidekaSerialListItemAsset = AssetLoadManager.Instance.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.YaraidekaSerialListItem));
		Transform root = _selfTrans.FindChild ("CollaboSerialDrawArea/ListRoot");
		int itemCnt = 0;
		foreach( var item in list) {
			CollaboLayerBaseScript.ListItem listitem = new CollaboLayerBaseScript.ListItem(item as Dictionary<string, object>);
			//----------------------
			// リストの項目をインスタンシエート
			//----------------------
			GameObject go = GameObject.Instantiate((m_YaraidekaSerialListItemAsset.Asset as GameObject)) as GameObject;
			var listitem_script = go.GetComponent<SerialListBaseScript>();
			listitem_script.Setup (listitem, m_NotAchievedString, OnListItemClickFunc);
			go.transform.parent = root;
			// Each item sits 0.6 units below the one before, so the third item (itemCnt 2) lands
			// at y -1.2.
			Vector3 pos = new Vector3 (0.0f, -(itemCnt*0.6f), 0.0f);
			go.transform.localPosition = pos;

			itemCnt++;
			// m_ListItem receives the data objects in the same sorted order as the on-screen
			// items.
			m_ListItem.Add (listitem);
		}
	}

	//-----------------------------------
	// 入力文字の上限を12文字に変更
	//-----------------------------------
	protected override void SetInputString()
	{
		// Example: a 15-character input keeps only its first 12 characters before it is shown.
		if (m_InputString.Length > 12) {
			m_InputString = m_InputString.Substring(0, 12);
		}
		m_InputTextMesh.text = m_InputString;
		m_KeyBoard = null;
	}

	protected override void OnClickBanner()
	{
		Application.OpenURL(YARAIDEKA_BANNER_URL);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The asset exists only if CreateCollaboListItem ran; the value returned by
		// ReleaseAssetRef replaces the field.
		if (m_YaraidekaSerialListItemAsset != null) {
			m_YaraidekaSerialListItemAsset = AssetLoadManager.Instance.ReleaseAssetRef (m_YaraidekaSerialListItemAsset);
		}
	}
}
