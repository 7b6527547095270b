/*
 * Collaboration layer built like the other serial-list layers: it sorts the server list by index,
 * instantiates one set-up row per entry under ListRoot, and opens a store page from the banner. It
 * also caps typed input at 16 characters before showing it. The row prefab reference is released
 * on destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using jp.co.zenvelia.resman.res;

public class TripleJokerLayer : CollaboLayerBaseScript {
	private const string BASE_DIR = "Prefab/Collabo/";
	private const string TRIPLE_JOKER_DIR = "Prefab/Collabo/TripleJoker/";
	private const string TRIPLE_JOKER_BANNER_URL = "https://play.google.com/store/apps/details?id=com.dena.a12020573&hl=ja";

	private GameAsset m_TripleJokerSerialListItemAsset;
	private AssetLoadManager loadManager = null;

	private void Awake() {
		loadManager = AssetLoadManager.Instance;
	}

	protected override void Start() {
		base.Start ();
	}

	protected override void Update() {
		base.Update ();
	}

	protected override void Initialize(string _json)
	{
		base.Initialize (_json);
	}

	protected override void CreateCollaboListItem(Dictionary<string, object> _bot, Transform _selfTrans) {
		var list = _bot["list"] as List<object>;

		list.Sort(
			(object _itemA, object _itemB)=>{
				var itemA = _itemA as Dictionary<string, object>;
				var itemB = _itemB as Dictionary<string, object>;
				return (int)((long)itemA["index"] - (long)itemB["index"]);
			}
		);

		m_TripleJokerSerialListItemAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.TripleJokerSerialListItem));
		var listRoot = _selfTrans.FindChild("CollaboSerialDrawArea/ListRoot");
		int cnt = 0;
		foreach(var _l in list) {
			var tmpItem = new ListItem(_l as Dictionary<string, object>);
			var listGO = GameObject.Instantiate(m_TripleJokerSerialListItemAsset.Asset as GameObject) as GameObject;
			var serialScript = listGO.GetComponent<SerialListBaseScript>();
			serialScript.Setup(tmpItem, m_NotAchievedString, OnListItemClickFunc);
			listGO.transform.parent = listRoot;
			// Each row sits 0.6 below the previous one, starting at y 0.
			listGO.transform.localPosition = new Vector3(0, -(cnt * 0.6f), 0);
			cnt++;
			m_ListItem.Add(tmpItem);
		}
	}

	protected override void SetInputString() {
		// 16文字制限に変更
		if(m_InputString.Length > 16) {
			// A 20-character entry keeps only its first 16; shorter input is shown as is.
			m_InputString = m_InputString.Substring(0, 16);
		}
		m_InputTextMesh.text = m_InputString;
		// Clears the keyboard reference once the text has been applied.
		m_KeyBoard = null;
	}

	protected override void OnClickBanner() {
		Application.OpenURL(TRIPLE_JOKER_BANNER_URL);
	}

	protected override void OnDestroy () {
		base.OnDestroy ();

		// Returns the prefab reference taken in CreateCollaboListItem to the load manager.
		m_TripleJokerSerialListItemAsset = loadManager.ReleaseAssetRef (m_TripleJokerSerialListItemAsset);
	}
}
