/*
 * Lazily created singleton that owns the craft list screen's bottom banner and counts interstitial
 * requests.
 */
using UnityEngine;
using jp.co.lanvivia.ad;

namespace jp.co.lanvivia.physics.craft
{
	public class MainMenuListAdLayer : AdLayer
	{
		public int interstitialInterval = 3;

		private static MainMenuListAdLayer instance;

		private int interstitialCounter;
		private ViewAd bottomAd;

		public static MainMenuListAdLayer Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("Craft_MainMenuListAdLayer").AddComponent<MainMenuListAdLayer>();
				}
				return instance;
			}
		}
		
		
		public override void Init()
		{
			// Later calls reload and show the existing banner without repeating its size, scale
			// and position setup.
			if (bottomAd != null)
			{
				bottomAd.Load();
				bottomAd.Show();
				return;
			}

			bottomAd = AdManager.Instance.CreateViewAd("Craft_QuestionList_Bottom");
			bottomAd.Load();
			bottomAd.Show();

			bottomAd.Size = new Vector2(320f * ScreenInfo.Scale, 50f * ScreenInfo.Scale);
			bottomAd.SetScale(AdUtility.CalcCraftListViewBottomAdScale(bottomAd));
			bottomAd.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);

			// 広告右位置を中心座標に、左右対称で右側に指定pixel分食い込んでいるので左側を同じだけマイナスにする
			Vector2 scaledSize = new Vector2(bottomAd.Size.x * bottomAd.GetScale().x, bottomAd.Size.y * bottomAd.GetScale().y);
			// Centres the scaled banner within the contents area, offset by the menu width: with a
			// menu of 100, contents of 600 and a scaled width of 300, x = 100 + 150 = 250.
			bottomAd.Position = new Vector2 (AdUtility.CRAFT_LISTVIEW_MENU_AREA_PIXELS.x + (AdUtility.CRAFT_LISTVIEW_CONTENTS_AREA_PIXELS.x - scaledSize.x) / 2, bottomAd.Position.y);
		}

		public override void Dispose()
		{
			if (bottomAd != null)
			{
				bottomAd.Hide();
			}
		}

		public override void SetAdVisibility(bool isVisible)
		{
			// Requires Init to have run first, because bottomAd is only created there.
			bottomAd.SetVisibility(isVisible);
		}


		public void ShowInterstitialAd()
		{
			interstitialCounter++;
			// With an interval of 3, only calls 3, 6, 9 and so on show the interstitial.
			if (interstitialCounter % interstitialInterval == 0)
			{
				AdUtility.ShowInterstitialAd("Craft_MyList_Interstitial");
			}
		}
	}
}
