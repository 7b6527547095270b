/*
 * Models one collaboration event and keeps its question-unlock flags in the saved game data. The
 * constructor copies an event record, stores the stage label one lower so that it can be used
 * directly as a flag page index, and maps the numeric status onto EventState. The unlock, clear
 * and ID methods all share one mapping: positions below QUESTION_NUM belong to the event's own
 * stage, and each further block of QUESTION_NUM belongs to the next linked stage. The factory
 * picks a subclass from the stored label and returns one shared do-nothing instance for any other
 * label.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;

namespace jp.co.lanvivia.physics.collabo
{
	public class CollaboBase
	{
		public enum EventState	//SHOW期間:	ステージー概要　/　OPEN期間:　問題一覧
		{
			DEFAULT,
			SHOW,
			OPEN,
			CLOSE,
			HIDE,
			UNKNOWN,
		}

		public int EventId { get; set; }
		public string EventName { get; set; }
		public string CollaboURL { get; set; }
		public EventState State { get; set; }
		public int StartUnlockNum { get; set; }
		public int SerialMenuIndex { get; set; }
		public int LinkStageCount { get; set; }
		public List<int> LinkStageLabelId { get; set; }
		public int QuestionNum { get; set; }

		protected int EventStageLabelId;
		protected string StartTime;
		protected string EndTime;
		protected string ShowAtTime;
		protected string HideAtTime;
		protected AssetLoadManager loadManager;

		/// <summary>
		/// A null record returns early, which leaves State at DEFAULT, LinkStageLabelId null and
		/// the asset manager unset; the factory's shared null instance is built this way.
		/// </summary>
		public CollaboBase (CollaboManagerScript.EventInfo _info)
		{
			if (_info == null) {
				return;
			}
			loadManager = AssetLoadManager.Instance;

			EventId				= _info.Id;
            // Kept zero-based so it can be passed straight to GameData flag calls; a label of 27
            // is stored as 26.
            EventStageLabelId	= _info.StageLabelId - 1;
			EventName			= _info.Name;
			StartTime			= _info.StartTime;
            EndTime				= _info.EndTime;
			ShowAtTime			= _info.ShowTime;
			HideAtTime			= _info.HideTime;
			CollaboURL			= _info.CollaboURL;
			StartUnlockNum		= _info.StartUnlockNum;
			SerialMenuIndex		= _info.SerialMenuIndex;

			if (_info.LinkStageLabelId != null) {
				LinkStageCount = _info.LinkStageLabelId.Count;
				LinkStageLabelId = _info.LinkStageLabelId;
			} else {
				LinkStageCount = 0;
				LinkStageLabelId = new List<int>();
			}
			if (EventStageLabelId < 0) {
				State				= EventState.UNKNOWN;
				return;
			} else {
				// EventStatus indexes the enum in declaration order (0 DEFAULT … 5 UNKNOWN), and
				// any value outside that range becomes UNKNOWN.
				EventState[] eventValues	= (EventState[]) Enum.GetValues(typeof(EventState));
				if (_info.EventStatus < 0 || _info.EventStatus >= eventValues.Length) {
					State = EventState.UNKNOWN;
				} else {
					State = eventValues [_info.EventStatus];
				}
			}
			// The event stage plus each linked stage contributes one block, so two linked stages
			// give 3 × QUESTION_NUM.
			QuestionNum			= GameData.QUESTION_NUM + GameData.QUESTION_NUM * LinkStageCount;
		}

		public int StageLabelId
		{
			get	{	return EventStageLabelId + 1;	}
		}
		public static bool IsAvailableCollabo(EventState _es)
		{
			return true;
		}

		/// <summary>
		/// Counts how many of the event stage's first QUESTION_NUM questions carry the unlocked
		/// flag; linked stages are not counted.
		/// </summary>
		protected virtual int CollaboPageUnlockNum()
		{
			int flagIndex			= EventStageLabelId;
			int unlockCount			= 0;

			for (int i = 0; i < GameData.QUESTION_NUM; i++) {
				if (GameData.CheckFlag(flagIndex, i, false, false)) {	unlockCount++;	}
			}
			return unlockCount;
		}
		public int CollaboPageCleardNum()
		{
			int flagIndex			= EventStageLabelId;
			int clearCount			= 0;

			for (int i = 0; i < GameData.QUESTION_NUM; i++) {
				if (GameData.CheckFlag(flagIndex, i, true, false))	{	clearCount++;	}
			}
			return clearCount;
		}
		public List<int> CollaboPageClearIds()
		{
			int flagIndex			= EventStageLabelId;
			// First() throws if no stage in the composition has this stage UID.
			StageComposition.Data sd = GameData.Composition.stageList.Where(_sd => (_sd.stage.stageUID - 1) == flagIndex).First();
			List<int> ids			= new List<int>();

			// Position i maps to stage block i / QUESTION_NUM and to question i % QUESTION_NUM;
			// for example, i = QUESTION_NUM + 3 is question 3 of the first linked stage. The
			// serial menu slot is left out, and IDs are returned zero-based.
			for (int i = 0; i < QuestionNum; i++) {
				if (i == SerialMenuIndex)	{	continue;	}
				int table = i / GameData.QUESTION_NUM;
				if (table == 0) {
					if (GameData.CheckFlag(flagIndex, i, true, false))	{
						ids.Add((int)sd.stage.questions[i].questionUID - 1);
					}
				} else {
					int index = i % GameData.QUESTION_NUM;
					int stageId = LinkStageLabelId[table - 1];
					StageComposition.Data ssd = GameData.Composition.stageList.Where(_sd => (_sd.stage.stageUID - 1) == (stageId - 1)).First();
					if (GameData.CheckFlag(stageId - 1, index, true, false))	{
						ids.Add((int)ssd.stage.questions[index].questionUID - 1);
					}
				}

			}
			return ids;
		}
		/// <summary>
		/// Opens the first _openNum positions across the event stage and its linked stages, using
		/// the same block mapping, and saves once after the loop.
		/// </summary>
		public void CollaboQuestionUnlock(int _openNum)
		{
			int flagIndex			= EventStageLabelId;
			for (int i = 0; i < _openNum; i++) {
				int table = i / GameData.QUESTION_NUM;
				if (table == 0) {
					if (!GameData.CheckFlag(flagIndex, i, false, false)) {
						GameData.FlagOn(flagIndex, i, -1, false, false);
					}
				} else {
					int index  = i % GameData.QUESTION_NUM;
					if (!GameData.CheckFlag(LinkStageLabelId[table - 1] - 1, index, false, false)) {
						GameData.FlagOn(LinkStageLabelId[table - 1] - 1, index, -1, false, false);
					}
				}
			}
			GameData.Save ();
		}
		public virtual void CreateCollaboLayer(Transform _parent)
		{
		}
		public virtual void DestroyCollaboLayer()
		{
		}
		/// <summary>
		/// Opens every event-stage question from index unlockCount up to QUESTION_NUM − 1, then
		/// marks the page as newly appeared. When all are already counted as unlocked, it returns
		/// without saving.
		/// </summary>
		public virtual void EndCollabo()
		{
			int flagIndex			= EventStageLabelId;
			int unlockCount			= CollaboPageUnlockNum();
			if (unlockCount  >= GameData.QUESTION_NUM)	{	return;	}
			
			for (int i = unlockCount; i < GameData.QUESTION_NUM; i++) {
				GameData.FlagOn(flagIndex, i, -1, false, false);
			}
			GameData.NewQuestionAppear = 2;
			GameData.NewAppearPageList.Add(flagIndex);
			GameData.Save ();
		}
		public virtual void EventStageUnlock(params string[] _args)
		{
		}
	}
	
	public static class CollaboFactory
	{
		private class NullCollabo : CollaboBase
		{
			public NullCollabo(CollaboManagerScript.EventInfo _info = null) : base(_info) {}
			public override void EndCollabo()
			{
			}
			public override void EventStageUnlock(params string[] _args)
			{
			}
		}

		private static readonly NullCollabo NULL = new NullCollabo();
		
		public static CollaboBase create(CollaboManagerScript.EventInfo _info)
		{
			// Keys are zero-based stage labels, so case 26 matches StageLabelId 27; any other key
			// yields the shared no-op instance.
			int key			= _info.StageLabelId - 1;
			switch (key) {
			case 26:
				return new ThreeKingdomsCollabo(_info);
			case 29:
				return new TripleJokerCollabo(_info);
			case 30:
				return new TyarisouCollabo(_info);
			case 34:
				return new YaraidekaCollabo(_info);
			default:
				return NULL;
			}
		}
	}
}
