using UnityEngine;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API のオブジェクトを作る(呼び出し側が使い終わったら Destroy する)
	/// </summary>
	public static class WebApiFactory
	{
		public static T CreateWebApi<T>() where T : Component
		{
			var obj = new GameObject(typeof(T).Name);
			// 通信中にシーンが変わっても止まらないように
			Object.DontDestroyOnLoad(obj);
			return obj.AddComponent<T>();
		}
	}
}
