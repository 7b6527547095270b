/*
 * Collaboration event whose questions span the event stage plus each stage in LinkStageLabelId,
 * where a linked id is used as a stage id minus one. CollaboPageUnlockNum counts progress across
 * all of them, EventStageUnlock fills flags in that combined order, and EndCollabo unlocks whole
 * linked stages. The layer pair loads and instantiates the UI asset, then releases it, destroys
 * the instance and queues stage select.
 */
using UnityEngine;
using SimpleJSON;
using jp.co.lanvivia.physics.menu;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.web;

namespace jp.co.lanvivia.physics.collabo
{
	public class YaraidekaCollabo : CollaboBase
	{
		//読み込めるなら何でもいいシリアルステータス
		public const	int	SERIAL_STATUS_OK			= 0;		//通常
		//シリアル不明
		public const	int	SERIAL_STATUS_UNKNOWN		= 10400001;		//シリアルが不明
		//既に使用済
		public const	int	SERIAL_STATUS_ALREADY_USE	= 10400002;		//既に使用済
		//期間外
		public const	int	SERIAL_STATUS_LIMITED		= 10400003;		//期間外

		private YaraidekaLayer m_LayerScript;
		private GameAsset m_YaraidekaAsset;

		public YaraidekaCollabo(CollaboManagerScript.EventInfo _info)
			: base(_info)
		{
		}

		public override void CreateCollaboLayer (Transform _parent)
		{
			base.CreateCollaboLayer (_parent);
			m_YaraidekaAsset = AssetLoadManager.Instance.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.Yaraideka));
			GameObject go = GameObject.Instantiate((m_YaraidekaAsset.Asset as GameObject)) as GameObject;
			go.transform.parent = _parent;
			m_LayerScript = go.GetComponent<YaraidekaLayer>();
			m_LayerScript.ParentScript = this;
		}

		public override void DestroyCollaboLayer ()
		{
			base.DestroyCollaboLayer ();
			m_YaraidekaAsset = AssetLoadManager.Instance.ReleaseAssetRef (m_YaraidekaAsset);
			if(m_LayerScript != null) {
				GameObject.Destroy(m_LayerScript.gameObject);
				m_LayerScript = null;
			}
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer (LayerManagerScript.MainLayer.STAGE_SELECT);
		}

		public override void EndCollabo()
		{
			base.EndCollabo();

			foreach(var label in LinkStageLabelId) {
				int stageLabelId = label - 1;

				// achieved is recounted on each pass, so stages fully flagged in earlier passes
				// count toward QuestionNum; once it is reached the method returns, leaving the
				// remaining labels as they are.
				int achieved = CollaboPageUnlockNum();
				if(achieved >= QuestionNum) {
					//---------------------------------
					// アンロック数が終了演出問題数に達してたら終了
					//---------------------------------
					return;
				}
				for(int i = 0; i < GameData.QUESTION_NUM; ++i) {
					GameData.FlagOn(stageLabelId, i);
				}

				// Records each unlocked linked stage in GameData's new-appearance state.
				GameData.NewQuestionAppear = 2;
				GameData.NewAppearPageList.Add(stageLabelId);
			}
			GameData.Save();
		}

		protected override int CollaboPageUnlockNum ()
		{
			int retNum = base.CollaboPageUnlockNum();
			// With no linked stages the base count is returned alone; otherwise the set flags of
			// each linked stage are added to it.
			if(LinkStageCount == 0) return retNum;

			foreach(var label in LinkStageLabelId) {
				retNum += LinkPageUnlockCount(label);
			}
			return retNum;
		}

		private int LinkPageUnlockCount(int _stageLabelId)
		{
			int retNum = 0;
			for(int i = 0; i < GameData.QUESTION_NUM; ++i) {
				// The minus one matches how EventStageUnlock and EndCollabo turn a linked label
				// into a stage id.
				if(GameData.CheckFlag(_stageLabelId - 1, i)) {
					retNum += 1;
				}
			}
			return retNum;
		}

		public override void EventStageUnlock(params string[] _args)
		{
			if(_args.Length <=  0) return;

			int label = EventStageLabelId;
			int achieved = CollaboPageUnlockNum();
			if(achieved >= QuestionNum) return;
			int num = !string.IsNullOrEmpty(_args[0])? int.Parse(_args[0]): 0;
			int limit = ((achieved + num) >= QuestionNum)? QuestionNum : achieved + num;
			for(int i = achieved; i < limit; ++i) {
				// i is a position in the combined sequence: block 0 is the event stage and block n
				// is the n-th linked stage. With QUESTION_NUM 10, i = 13 flags question 3 of
				// LinkStageLabelId[0] - 1.
				int index = i / GameData.QUESTION_NUM;
				if(index == 0) {
					GameData.FlagOn(label, i);
				}
				else {
					int tmp = i % GameData.QUESTION_NUM;
					GameData.FlagOn(LinkStageLabelId[index - 1] - 1, tmp);
				}
			}
			// A non-positive count sets no flags and skips the save.
			if(num > 0) {
				GameData.Save();
			}
		}
	}
}
