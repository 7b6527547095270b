using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API のリクエストデータの基底クラス
	/// ToJSON で POST する JSON に展開する
	/// </summary>
	public abstract class WebApiRequest : IJSONSerializable, IJSONDeSerializable
	{
		public WebApiRequest()
		{
		}

		/// <summary>
		/// これを Dictionary に変換して target に展開する
		/// </summary>
		public virtual void ToJSON(Dictionary<string, object> target)
		{
		}

		/// <summary>
		/// json から変換して値を設定する
		/// </summary>
		public virtual bool ParseFromJSON(Dictionary<string, object> json)
		{
			return true;
		}
	}
}
