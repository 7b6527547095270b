/*
 * Lazily created singleton that holds the result screen's bottom banner and shows the result
 * interstitial.
 */
using UnityEngine;
using jp.co.lanvivia.ad;

namespace jp.co.lanvivia.physics.craft
{
	public class ResultAdLayer : AdLayer
	{
		private static ResultAdLayer instance;
		private ViewAd bottomAd;

		public static ResultAdLayer Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("Craft_ResultAdLayer").AddComponent<ResultAdLayer>();
				}
				return instance;
			}
		}

		public override void Init()
		{
			// The banner is created and sized once, but every Init call loads and shows it, so
			// callers must hide it afterwards if it should start invisible.
			if (bottomAd == null)
			{
				bottomAd = AdManager.Instance.CreateViewAd("Craft_Result_Banner");
				bottomAd.Size = new Vector2(320f * ScreenInfo.Scale, 50f * ScreenInfo.Scale);
				bottomAd.SetScale(AdUtility.CalcBottomAdScale(bottomAd));
				bottomAd.SetAlign(ViewAd.VerticalAlign.Bottom, ViewAd.HorizontalAlign.Center);
			}

			bottomAd.Load();
			bottomAd.Show();
		}

		public override void Dispose()
		{
			// Requires Init first; the banner is hidden, not destroyed, so a later Init reuses it.
			bottomAd.Hide();
		}

		public override void SetAdVisibility(bool isVisible)
		{
			bottomAd.SetVisibility(isVisible);
		}


		public void ShowInterstitialAd()
		{
			// Unlike the list layer, this shows the interstitial on every call, with no counter.
			AdUtility.ShowInterstitialAd("Craft_Result_Interstitial");
		}
	}
}
