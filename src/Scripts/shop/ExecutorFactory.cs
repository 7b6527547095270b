/*
 * Turns a purchased SKU into an action that applies its effect. create finds the item by matching
 * the SKU against each stage's unlock purchase item, then picks an Executor by the item's apply
 * type. Unknown SKUs and other apply types get a shared do-nothing executor. The unlock executor
 * turns on question flags 0 to HALF_QUESTION_NUM-1 for each listed page, lifts that page's forced
 * lock, announces pages that gained questions, and then saves.
 */
using jp.co.lanvivia.physics.data;

namespace jp.co.lanvivia.physics.shop
{
	/// <summary>
	/// 購入したアイテムの効果を適用する
	/// </summary>
	public abstract class Executor
	{
		public Executor(IAPItemInformation _item) {
			m_Item = _item;
		}
		public abstract void Exec();

		protected IAPItemInformation m_Item;
	}

	/// <summary>
	/// ページ(ステージ)の解放
	/// </summary>
	public class UnlockStageExecutor : Executor
	{
		public UnlockStageExecutor(IAPItemInformation _item) : base(_item) {
		}
		public override void Exec() {

			foreach (StageInformation stage in m_Item.applyUnlockStage) {

				// stageUID counts from 1 and the page tables count from 0, so UID 3 uses key 2.
				int key = stage.stageUID - 1;
				bool flag = false;

				for (int i = 0; i < GameData.HALF_QUESTION_NUM; i++) {
					if (!GameData.CheckFlag(key, i, false, false)) {
						GameData.FlagOn(key, i, -1, false, false);
						flag = true;
					}
				}

				// 引き継ぎで購入し直しになっていたページのロックを外す
				GameData.ForceLockPage[key] = false;

				// Only pages that gained at least one flag are announced. Buying the same page
				// again still clears ForceLockPage but announces nothing.
				if (flag) {
					GameData.NewQuestionAppear = 2;
					GameData.NewAppearPageList.Add(key);
				}
			}

			// Saving runs once, after every listed page has been updated.
			GameData.SaveForceLockFlag();
			GameData.Save();
			GameData.Flush();
		}
	}

	public static class ExecutorFactory
	{
		private class NullExecutor : Executor
		{
			public NullExecutor(IAPItemInformation _item = null) : base(_item) {}
			public override void Exec()
			{
			}
		}

		/// <summary>
		/// A single shared do-nothing executor, so create never returns null and callers can call
		/// Exec directly.
		/// </summary>
		private static readonly NullExecutor NULL = new NullExecutor();

		/// <summary>
		/// skuのアイテム(ステージ構成の購入アイテム)の効果を適用するExecutorを返す
		/// </summary>
		public static Executor create(string _sku)
		{
			IAPItemInformation item = FindItem(_sku);
			if (item == null) {
				return NULL;
			}

			switch (item.applyType) {
			case IAPItemInformation.ApplyType.UnlockStage:
				return new UnlockStageExecutor(item);
			default:
				return NULL;
			}
		}

		private static IAPItemInformation FindItem(string _sku)
		{
			// Scans the stage list in order and returns the first stage's item whose SKU matches.
			foreach (StageComposition.Data sd in GameData.Composition.stageList) {
				if (sd.unlockCondition != null && sd.unlockCondition.purchaseItem != null
					&& sd.unlockCondition.purchaseItem.sku == _sku) {
					return sd.unlockCondition.purchaseItem;
				}
			}
			return null;
		}
	}
}
