/*
 * Collaboration event that shows its own UI layer and unlocks questions on one event stage.
 * CreateCollaboLayer loads the UI asset, instantiates it under the parent and gives the layer a
 * back reference. DestroyCollaboLayer removes the instance, releases the asset and queues stage
 * select.
 */
using UnityEngine;
using jp.co.lanvivia.physics.menu;
using jp.co.zenvelia.resman.res;

namespace jp.co.lanvivia.physics.collabo
{
	public class TyarisouCollabo : CollaboBase
	{
		private TyarisouLayer m_LayerScript;
		private GameAsset m_TyarisouAsset;

		public TyarisouCollabo(CollaboManagerScript.EventInfo _info) : base(_info){
		}

		public override void CreateCollaboLayer (Transform _parent)
		{
			base.CreateCollaboLayer (_parent);
			m_TyarisouAsset = AssetLoadManager.Instance.GetAsset (SystemAssets.GetUIInfo (SystemAssetsEnum.UI.Tyarisou));
			GameObject go = GameObject.Instantiate((m_TyarisouAsset.Asset as GameObject)) as GameObject;
			go.transform.parent = _parent;
			m_LayerScript = go.GetComponent<TyarisouLayer>();
			m_LayerScript.ParentScript = this;
		}

		public override void DestroyCollaboLayer ()
		{
			base.DestroyCollaboLayer ();
			if(m_LayerScript != null) {
				GameObject.Destroy(m_LayerScript.gameObject);
				m_LayerScript = null;
			}
			m_TyarisouAsset = AssetLoadManager.Instance.ReleaseAssetRef (m_TyarisouAsset);
			// The stage select layer is queued only after the collabo layer and its asset are
			// gone.
			SingletonScript<LayerManagerScript>.Instance.SetNextLayer (LayerManagerScript.MainLayer.STAGE_SELECT);
		}

		public override void EndCollabo ()
		{
		}

		public override void EventStageUnlock(params string[] _args)
		{
			if(_args.Length <= 0) return;

			int label = EventStageLabelId;
			int achieved = CollaboPageUnlockNum();
			// Nothing to do once every question of the stage is already flagged.
			if((achieved + 0) >= GameData.QUESTION_NUM) return;

			// The first argument is how many questions to unlock; an empty string means 0, and
			// non-numeric text makes int.Parse throw.
			int num = !string.IsNullOrEmpty(_args[0])? int.Parse(_args[0]): 0;
			// Caps the range at QUESTION_NUM: if that were 10, achieved 8 and num 5 give limit 10,
			// flagging questions 8 and 9.
			int limit = ((achieved + num) >= GameData.QUESTION_NUM)? GameData.QUESTION_NUM:achieved + num;
			for(int i = achieved; i < limit; i++) {
				GameData.FlagOn(label, i);
			}
			if(num > 0) {
				GameData.Save();
			}
		}
	}
}
