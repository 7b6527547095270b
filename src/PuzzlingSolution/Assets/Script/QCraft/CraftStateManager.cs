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

		private static PLAY_MODE m_PlayMode = PLAY_MODE.CRAFT;

		/// <summary>
		/// 現在の動作モード。変わると描画マネージャーの有効状態も切り替える
		/// </summary>
		public static PLAY_MODE PlayMode
		{
			get { return m_PlayMode; }
			set
			{
				m_PlayMode = value;
				PhysicsDrawManager.ChangeState(m_PlayMode);
			}
		}
	}
}
