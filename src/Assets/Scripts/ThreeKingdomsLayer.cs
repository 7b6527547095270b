/*
 * Collaboration layer that builds its serial list from server data. Entries are sorted by index,
 * and each becomes an instance of the row prefab, set up through SerialListBaseScript and stacked
 * downward under ListRoot. The banner opens a store page, and the row prefab reference is released
 * when the layer is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using jp.co.zenvelia.resman.res;

public class ThreeKingdomsLayer : CollaboLayerBaseScript {
	private const string THREE_KINGDOMS_DIR = "Prefab/Collabo/ThreeKingdoms/";
	private const string SANGOKUSI_BANNER_URL = "https://play.google.com/store/apps/details?id=com.square_enix.sangokushi_rumble.googleplay";

	private GameAsset m_ThreeKingdomsSerialListItemAsset = null;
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
				// Sorts ascending by the numeric "index"; the long difference is cast to int, so
				// only its sign matters.
				return (int)((long)itemA["index"] - (long)itemB["index"]);
			}
		);

		m_ThreeKingdomsSerialListItemAsset = loadManager.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ThreeKingdomsSerialListItem));
		var listRoot = _selfTrans.FindChild("CollaboSerialDrawArea/ListRoot");
		int cnt = 0;
		foreach(var _l in list) {
			var tmpItem = new ListItem(_l as Dictionary<string, object>);
			var listGO = GameObject.Instantiate(m_ThreeKingdomsSerialListItemAsset.Asset as GameObject) as GameObject;
			var serialScript = listGO.GetComponent<SerialListBaseScript>();
			serialScript.Setup(tmpItem, m_NotAchievedString, OnListItemClickFunc);
			listGO.transform.parent = listRoot;
			// Rows step 0.6 down, so the third row (cnt 2) sits at y -1.2.
			listGO.transform.localPosition = new Vector3(0, -(cnt * 0.6f), 0);
			cnt++;
			m_ListItem.Add(tmpItem);
		}
	}

	protected override void OnClickBanner() {
		Application.OpenURL(SANGOKUSI_BANNER_URL);
	}

	protected override void OnDestroy() {
		base.OnDestroy ();

		if(m_ThreeKingdomsSerialListItemAsset != null) {
			// Skips the release when CreateCollaboListItem never fetched the prefab.
			m_ThreeKingdomsSerialListItemAsset = loadManager.ReleaseAssetRef (m_ThreeKingdomsSerialListItemAsset);
		}
	}
}
