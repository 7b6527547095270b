using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 五段階評価☆
	/// </summary>
	public class StarGauge : MonoBehaviour
	{
		/// <summary>
		/// テクスチャ [空星]
		/// </summary>
		public Sprite starBlank;

		/// <summary>
		/// テクスチャ [半星]
		/// </summary>
		public Sprite starHalf;

		/// <summary>
		/// テクスチャ [星]
		/// </summary>
		public Sprite starFill;

		/// <summary>
		/// イメージ利用先[星]
		/// </summary>
		public Image[] stars;

		/// <summary>
		/// 星レベル
		/// </summary>
		int starLevel;


		public void SetLevel(float level)
		{
			SetLevel((int)(level * 2.0f));
		}

		public void SetLevel(int level)
		{
			starLevel = level;

			for (int i = 0; i < stars.Length; i++)
			{
				if(level > i * 2 + 1)
				{
					stars[i].sprite = starFill;
				}
				else if(level > i * 2)
				{
					stars[i].sprite = starHalf;
				}
				else
				{
					stars[i].sprite = starBlank;
				}

			}
		}

	}
}
