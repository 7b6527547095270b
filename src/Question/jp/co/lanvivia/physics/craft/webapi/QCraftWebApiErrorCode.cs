namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API のエラーコード
	/// サーバが返す error_code と、通信できなかった時にクライアントで付けるコード
	/// </summary>
	public static class QCraftWebApiErrorCode
	{
		/// <summary>正常</summary>
		public const int OK = 0;
		/// <summary>不正なリクエスト(削除済み・申請中の作品など)</summary>
		public const int ERROR_BAD_REQUEST = 400;
		/// <summary>認証できないユーザー</summary>
		public const int ERROR_UNAUTHORIZED = 401;
		/// <summary>対象が存在しない</summary>
		public const int ERROR_NOT_FOUND = 404;
		/// <summary>サーバ内部エラー</summary>
		public const int ERROR_INTERNAL_SERVER = 500;
		/// <summary>通信できなかった(クライアント側)</summary>
		public const int ERROR_CONNECTION = -1;
		/// <summary>レスポンスが解析できなかった(クライアント側)</summary>
		public const int ERROR_INVALID_RESPONSE = -2;
	}
}
