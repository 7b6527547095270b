using System;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// サムネイル画像データ(PNG と大きさ)
	/// JSON では { "image_width", "image_height", "image_data"(PNG の Base64) }
	/// </summary>
	public class ThumbnailData
	{
		private const string KEY_IMAGE_WIDTH = "image_width";
		private const string KEY_IMAGE_HEIGHT = "image_height";
		private const string KEY_IMAGE_DATA = "image_data";

		/// <summary>画像の幅</summary>
		public int ImageWidth { get { return m_ImageWidth; } }
		/// <summary>画像の高さ</summary>
		public int ImageHeight { get { return m_ImageHeight; } }

		private byte[] m_ImageData;
		private int m_ImageWidth;
		private int m_ImageHeight;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="_png">PNG データ</param>
		/// <param name="_width">幅</param>
		/// <param name="_height">高さ</param>
		public ThumbnailData(byte[] _png, int _width, int _height)
		{
			m_ImageData = _png;
			m_ImageWidth = _width;
			m_ImageHeight = _height;
		}

		/// <summary>
		/// 保存用の Dictionary を作る
		/// </summary>
		public Dictionary<string, object> Save()
		{
			var json = new Dictionary<string, object>();
			json.Add(KEY_IMAGE_WIDTH, m_ImageWidth);
			json.Add(KEY_IMAGE_HEIGHT, m_ImageHeight);
			json.Add(KEY_IMAGE_DATA, Convert.ToBase64String(m_ImageData));
			return json;
		}

		/// <summary>
		/// Save で作った Dictionary から読み込む(無ければ null)
		/// </summary>
		public static ThumbnailData Load(Dictionary<string, object> _json)
		{
			if (_json == null)
			{
				return null;
			}

			return new ThumbnailData(
				Convert.FromBase64String((string)_json[KEY_IMAGE_DATA]),
				(int)(long)_json[KEY_IMAGE_WIDTH],
				(int)(long)_json[KEY_IMAGE_HEIGHT]);
		}

		/// <summary>
		/// テクスチャを作る
		/// </summary>
		/// <returns>PNG が読めたか</returns>
		public bool LoadCaptureImage(out Texture2D _texture)
		{
			_texture = new Texture2D(m_ImageWidth, m_ImageHeight, TextureFormat.RGBA32, false);
			if (m_ImageData == null || !_texture.LoadImage(m_ImageData))
			{
				_texture = null;
				return false;
			}
			return true;
		}
	}
}
