// Stand-in for the LANVIVIA ad SDK's native ad jp.co.lanvivia.ad.UnityNativeAd (the contents of a list row drawn by
// the game). Loading succeeds; the contents are blank (empty texts, a blank image).
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	public class UnityNativeAd : AdBase
	{
		/// <summary>
		/// 広告の素材
		/// </summary>
		public class Contents
		{
			public string Title = string.Empty;
			public string Description = string.Empty;
			public string Sponcered = string.Empty;
			public Texture2D Image;
		}

		/// <summary>
		/// タップで広告を開くオブジェクト(開く広告はない)
		/// </summary>
		public void RegisterClickTarget( GameObject _target )
		{
		}

		public Contents GetContents()
		{
			return new Contents { Image = new Texture2D( 2, 2 ) };
		}
	}
}
