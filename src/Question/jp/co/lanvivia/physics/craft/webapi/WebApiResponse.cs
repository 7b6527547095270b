using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API のレスポンスデータの基底クラス
	/// サーバの JSON は { "error_code": 0, ...各 API のデータ... } の形
	/// </summary>
	public abstract class WebApiResponse : IJSONSerializable, IJSONDeSerializable
	{
		private const string KEY_ERROR_CODE = "error_code";

		/// <summary>
		/// 最後のエラーコード
		/// </summary>
		private int m_LastErrorCode = QCraftWebApiErrorCode.OK;

		public WebApiResponse()
		{
		}

		/// <summary>
		/// エラーコードを取得する(QCraftWebApiErrorCode)
		/// </summary>
		public int GetLastErrorCode()
		{
			return m_LastErrorCode;
		}

		/// <summary>
		/// 通信できなかった時などにクライアント側でエラーコードを設定する
		/// </summary>
		public void SetLastErrorCode(int _errorCode)
		{
			m_LastErrorCode = _errorCode;
		}

		/// <summary>
		/// これを Dictionary に変換して target に展開する
		/// </summary>
		public virtual void ToJSON(Dictionary<string, object> target)
		{
		}

		/// <summary>
		/// json からエラーコードを取り出す。派生クラスは base を呼んでから、OK の時だけ自分のデータを読む
		/// </summary>
		public virtual bool ParseFromJSON(Dictionary<string, object> json)
		{
			if (json == null || !json.ContainsKey(KEY_ERROR_CODE))
			{
				return false;
			}

			m_LastErrorCode = (int)(long)json[KEY_ERROR_CODE];
			return true;
		}
	}
}
