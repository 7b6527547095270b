namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// クラフトの動作モード管理
	/// </summary>
	public static class CraftStateManager
	{
		/// <summary>
		/// 動作モード
		/// </summary>
		public enum PLAY_MODE
		{
			CRAFT,			// 制作中
			HISTORY,		// 履歴の再現中
			LOAD_PHYSICS,	// 物理モードの読み込み中
			PHYSICS,		// 物理モード(プレイ中)
		}

		/// <summary>
		/// 現在の動作モード
		/// </summary>
		public static PLAY_MODE PlayMode { get; set; } = PLAY_MODE.CRAFT;
	}
}
