/*
 * Turns a parsed deep link into an executor object and runs it. The factory checks the link's
 * action, returns an unlock executor for "unlock" and a shared do-nothing executor for anything
 * else. The unlock executor opens either the first or the second half of one event page's question
 * flags and saves the game data.
 */
using System;

namespace jp.co.lanvivia.physics.collabo
{
	public abstract class DLExecutor
	{
		public DLExecutor(DeepLinkFactory.Info _info) {
			m_Info = _info;
		}
		public abstract void Exec();

		protected DeepLinkFactory.Info m_Info;
	}

	public class UnlockDLExecutor : DLExecutor
	{
		const string OPEN_START = "start";
		const string OPEN_LAST = "last";

		public UnlockDLExecutor(DeepLinkFactory.Info _info) : base(_info) {
		}
		public override void Exec() {

			if (GameData.IsTutorial) {
				return;
			}

			CollaboBase.EventState state = SingletonScript<CollaboManagerScript>.Instance.IsEventState(m_Info.EventId);
			if (!CollaboBase.IsAvailableCollabo(state)) {
				return;
			}

			// EventId is parsed as a one-based stage number and made zero-based here; int.Parse
			// throws if it is not numeric.
			int key	= int.Parse(m_Info.EventId) - 1;

			if (m_Info.Param == OPEN_START) {

				bool flag = false;

				// Starts at 1, so question 0 is left as it is.
				for (int i = 1; i < GameData.HALF_QUESTION_NUM; i++) {
					if (!GameData.CheckFlag(key, i, false, false)) {
						GameData.FlagOn(key, i, -1, false, false);
						flag = true;
					}
				}

				// The new-question notice is raised only when at least one flag was actually
				// turned on.
				if (flag) {
					GameData.NewQuestionAppear = 2;
					GameData.NewAppearPageList.Add(key);
				}

			} else if (m_Info.Param == OPEN_LAST) {

				bool flag = false;

				for (int i = GameData.HALF_QUESTION_NUM; i < GameData.QUESTION_NUM; i++) {
					if (!GameData.CheckFlag(key, i, false, false)) {
						GameData.FlagOn(key, i, -1, false, false);
						flag = true;
					}
				}

				if (flag) {
					GameData.NewQuestionAppear = 2;
					GameData.NewAppearPageList.Add(key);
				}
			}

			// Saves even when Param matches neither "start" nor "last".
			GameData.Save();
		}
	}

	public static class DeepLinkFactory
	{
		public class Info
		{
			public string Action;
			public string EventId;
			public string Param;
		}

		private class NullDLExecutor : DLExecutor
		{
			public NullDLExecutor(Info _info = null) : base(_info) {}
			public override void Exec()
			{
			}
		}

		private const string TYPE_UNLOCK = "unlock";

		private static readonly NullDLExecutor NULL = new NullDLExecutor();

		public static DLExecutor create(Info _info)
		{
			string key = _info.Action;
			switch (key) {
			case TYPE_UNLOCK:
				return new UnlockDLExecutor(_info);
			default:
				return NULL;
			}
		}
	}
}
