/*
 * A collaboration event that places its prefab layer under a given parent, removes it again, and
 * unlocks event-stage flags. CreateCollaboLayer gets the asset from loadManager, instantiates it
 * and sets the layer's ParentScript to this object. DestroyCollaboLayer releases the asset
 * reference first, then destroys the instance and sets stage select as the next layer.
 * EventStageUnlock turns its first argument into a count and flags that many stages, starting at
 * the index CollaboPageUnlockNum returns and stopping at GameData.QUESTION_NUM.
 */
using jp.co.zenvelia.resman.res;
using UnityEngine;

namespace jp.co.lanvivia.physics.collabo
{
	/// <summary>
	/// イベント実装Prefab
	/// </summary>
	public class TripleJokerCollabo : CollaboBase
	{
		/// <summary>
		/// 遷移先のスクリプト
		/// </summary>
		private TripleJokerLayer m_LayerScript;

		/// <summary>
		/// 遷移するPrefab
		/// </summary>
		private GameAsset m_TripleJokerAsset = null;

		/// <summary>
		/// シリアル発行 結果コード：正常
		/// </summary>
		public const int SERIAL_STATUS_OK = 0;

		/// <summary>
		/// シリアル発行 結果コード：不正なコード
		/// </summary>
		public const int SERIAL_STATUS_UNKNOWN = 10400001;

		/// <summary>
		/// シリアル発行 結果コード：利用済み
		/// </summary>
		public const int SERIAL_STATUS_ALREADY_USE = 10400002;

		/// <summary>
		/// シリアル発行 結果コード：利用上限に達している
		/// </summary>
		public const int SERIAL_STATUS_LIMITED = 10400003;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="_info">情報</param>
		public TripleJokerCollabo(CollaboManagerScript.EventInfo _info) : base(_info)
		{
		}

		/// <summary>
		/// Prefab表示
		/// </summary>
		public override void CreateCollaboLayer(Transform _parent) {
			base.CreateCollaboLayer (_parent);

			// The field keeps the asset so the same reference can be released in
			// DestroyCollaboLayer.
			m_TripleJokerAsset = loadManager.GetAsset (SystemAssets.GetUIInfo(SystemAssetsEnum.UI.TripleJoker));
			var layerGO = GameObject.Instantiate(m_TripleJokerAsset.Asset as GameObject) as GameObject;
			layerGO.transform.parent = _parent;
			m_LayerScript = layerGO.GetComponent<TripleJokerLayer>();
			// Links the layer back to this event object.
			m_LayerScript.ParentScript = this;
		}

		/// <summary>
		/// Prefab削除
		/// </summary>
		public override void DestroyCollaboLayer()
		{
			base.DestroyCollaboLayer();

			// Here the asset reference is released before the instantiated layer is destroyed.
			m_TripleJokerAsset = loadManager.ReleaseAssetRef (m_TripleJokerAsset);

			// 表示Prefabを削除
			if (m_LayerScript != null)
			{
				GameObject.Destroy(m_LayerScript.gameObject);
				// Nulling the field lets a repeated call skip the destroy.
				m_LayerScript = null;
			}

			SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.STAGE_SELECT);
		}

		/// <summary>
		/// イベント終了処理
		/// </summary>
		public override void EndCollabo()
		{
			base.EndCollabo();
		}

		/// <summary>
		/// イベントステージを解放するオーバーライド
		/// </summary>
		/// <param name="_args">引数</param>
		public override void EventStageUnlock(params string[] _args) {
			// Without arguments nothing is unlocked.
			if (_args.Length <= 0) {
				return;
			}
			// 解放
			int labelId = EventStageLabelId;
			int unlockNum = CollaboPageUnlockNum ();
			// Nothing is unlocked once the count already reaches QUESTION_NUM.
			if(unlockNum >= GameData.QUESTION_NUM) {
				return;
			}
			// A null or empty argument means zero, and non-numeric text makes int.Parse throw.
			int num = !string.IsNullOrEmpty (_args [0]) ? int.Parse (_args [0]) : 0;

			// For example, unlockNum 2, num 10 and QUESTION_NUM 5 give an end index of 5, so flags
			// 2 to 4 are set.
			int unlockBeforeNum = (unlockNum + num) < GameData.QUESTION_NUM ? unlockNum + num : GameData.QUESTION_NUM;
			for ( int i = unlockNum; i < unlockBeforeNum; i ++ ) {
				GameData.FlagOn( labelId, i);
			}
			// Save runs only when num is positive, because a zero or negative num sets no flags.
			if(num > 0) {
				GameData.Save ();
			}
		}
	}
}
