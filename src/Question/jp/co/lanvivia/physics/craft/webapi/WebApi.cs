using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft.webapi
{
	/// <summary>
	/// Web API の基底クラス
	/// Request を JSON にして「ベース URL + 相対パス」へ POST し、返ってきた JSON を response に展開する
	/// </summary>
	public abstract class WebApi<TRequest, TResponse> : MonoBehaviour
		where TRequest : WebApiRequest, new()
		where TResponse : WebApiResponse, new()
	{
		/// <summary>
		/// リクエストデータ
		/// </summary>
		public TRequest Request { get; private set; }

		/// <summary>
		/// レスポンスデータ(ExecWebAPI の後に設定される)
		/// </summary>
		protected TResponse response;

		public WebApi()
		{
			Request = new TRequest();
		}

		/// <summary>
		/// API を実行して結果をコールバックに返す
		/// </summary>
		public abstract IEnumerator Execute(Action<TResponse> callback);

		/// <summary>
		/// 続けて実行する処理が残っているか
		/// </summary>
		public abstract bool HasResidualTask();

		/// <summary>
		/// 実行前に保存しておいた状態を読み込む(実行できない時は false)
		/// </summary>
		protected abstract bool LoadState();

		/// <summary>
		/// 実行後の状態を保存する
		/// </summary>
		protected abstract void SaveState();

		/// <summary>
		/// API の相対パス
		/// </summary>
		protected abstract string GetWebApiUriWithRelative();

		/// <summary>
		/// 通信して response を作る
		/// </summary>
		protected IEnumerator ExecWebAPI()
		{
			response = new TResponse();

			if (!LoadState())
			{
				response.SetLastErrorCode(QCraftWebApiErrorCode.ERROR_BAD_REQUEST);
				yield break;
			}

			var body = new Dictionary<string, object>();
			Request.ToJSON(body);

			var header = new WebApiCommonHeader();
			var www = new WWW(QCraftWebApiPreference.BaseUrl + GetWebApiUriWithRelative(),
				Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(body)),
				header.ToHeaders());
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("WebApi " + GetWebApiUriWithRelative() + " : " + www.error);
				response.SetLastErrorCode(QCraftWebApiErrorCode.ERROR_CONNECTION);
				yield break;
			}

			var json = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			if (!response.ParseFromJSON(json))
			{
				Debug.LogWarning("WebApi " + GetWebApiUriWithRelative() + " : invalid response");
				response.SetLastErrorCode(QCraftWebApiErrorCode.ERROR_INVALID_RESPONSE);
				yield break;
			}

			SaveState();
		}
	}
}
