/*
 * A collaboration event that shows its own prefab layer under a given parent, tears that layer
 * down again, and unlocks event-stage flags. CreateCollaboLayer loads the asset through
 * loadManager, instantiates it and links the layer component back to this object.
 * DestroyCollaboLayer destroys that instance, releases the asset reference and requests the
 * stage-select layer next. EventStageUnlock reads a count from its first argument and sets that
 * many flags, starting at the index CollaboPageUnlockNum returns and capped at
 * GameData.QUESTION_NUM.
 */
using jp.co.zenvelia.resman.res;
using UnityEngine;

namespace jp.co.lanvivia.physics.collabo
{
	/// <summary>
	/// イベント実装Prefab
	/// </summary>
	public class ThreeKingdomsCollabo : CollaboBase
	{		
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
		/// 遷移するPrefab
		/// </summary>
		private GameAsset m_ThreeKingdomsAsset = null;

		/// <summary>
		/// 遷移先のスクリプト
		/// </summary>
		private ThreeKingdomsLayer m_LayerScript;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="_info">情報</param>
		public ThreeKingdomsCollabo(CollaboManagerScript.EventInfo _info) : base(_info)
		{
		}

		/// <summary>
		/// Prefab表示
		/// </summary>
		public override void CreateCollaboLayer(Transform _parent) {
			base.CreateCollaboLayer (_parent);

			// The asset is held in a field so DestroyCollaboLayer can release this same reference
			// later.
			m_ThreeKingdomsAsset = loadManager.GetAsset (SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ThreeKingdoms));
			var layerGO = GameObject.Instantiate(m_ThreeKingdomsAsset.Asset as GameObject) as GameObject;
			layerGO.transform.parent = _parent;
			m_LayerScript = layerGO.GetComponent<ThreeKingdomsLayer>();
			// Gives the layer a back-reference to this event object.
			m_LayerScript.ParentScript = this;
		}

		/// <summary>
		/// Prefab削除
		/// </summary>
		public override void DestroyCollaboLayer()
		{
			base.DestroyCollaboLayer();

			// 表示Prefabを削除
			if (m_LayerScript != null)
			{
				GameObject.Destroy(m_LayerScript.gameObject);
				// Clearing the field means a second call skips the destroy.
				m_LayerScript = null;
			}

			// The value ReleaseAssetRef returns is written back into the field.
			m_ThreeKingdomsAsset = loadManager.ReleaseAssetRef (m_ThreeKingdomsAsset);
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
			// An empty argument array unlocks nothing.
			if (_args.Length <= 0) {
				return;
			}
			// 解放
			int labelId = EventStageLabelId;
			int unlockNum = CollaboPageUnlockNum ();
			// Once the unlocked count reaches QUESTION_NUM there is nothing left to unlock.
			if(unlockNum >= GameData.QUESTION_NUM) {
				return;
			}
			// A null or empty first argument counts as zero, while int.Parse throws on non-numeric
			// text.
			int num = !string.IsNullOrEmpty (_args [0]) ? int.Parse (_args [0]) : 0;

			// The end index is capped at QUESTION_NUM; for example, with unlockNum 3, num 4 and
			// QUESTION_NUM 5, unlockMax is 5, so flags 3 and 4 are set.
			int unlockMax = ((unlockNum + num) < GameData.QUESTION_NUM) ? unlockNum + num : GameData.QUESTION_NUM;
			for(int ulock = unlockNum ; ulock < unlockMax ; ulock++) {
				GameData.FlagOn (labelId, ulock);
			}
			// Saving happens only for a positive count, because a zero or negative num leaves
			// unlockMax at or below unlockNum and sets no flags.
			if(num > 0) {
				GameData.Save ();
			}
		}
	}
}
