/*
 * Lazily created singleton that holds the left and right vertical banners placed beside the
 * physics play area.
 */
using UnityEngine;
using jp.co.lanvivia.ad;

namespace jp.co.lanvivia.physics.craft
{
	public class PhysicsAdLayer : AdLayer
	{
		private ViewAd leftAd;
		private ViewAd rightAd;

		private static PhysicsAdLayer instance;

		public static PhysicsAdLayer Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("Craft_PhysicsAdLayer").AddComponent<PhysicsAdLayer>();
				}
				return instance;
			}
		}


		public override void Init()
		{
			Vector2 gameSideButtonPixels = AdUtility.GetCraftGameSideButtonPixels();

			// Each banner is created, scaled and positioned once; later Init calls only reload and
			// show it.
			if (leftAd == null)
			{
				leftAd = AdManager.Instance.CreateViewAd("Craft_InGame_Vertical_Left");
				leftAd.SetScale(AdUtility.CalcCraftGameSideAdScale(leftAd, true));
				leftAd.Position = AdUtility.CalcGameSideAdPosition(leftAd, true);
			}
			leftAd.Load();
			leftAd.Show();

			if (rightAd == null)
			{
				rightAd = AdManager.Instance.CreateViewAd("Craft_InGame_Vertical_Right");
				rightAd.SetScale(AdUtility.CalcCraftGameSideAdScale(rightAd, false));
				rightAd.Position = AdUtility.CalcGameSideAdPosition(rightAd, false);
			}
			rightAd.Load();
			rightAd.Show();
		}

		/// <summary>
		/// Like Dispose, this assumes Init has already created both banners.
		/// </summary>
		public override void SetAdVisibility(bool isVisible)
		{
			rightAd.SetVisibility(isVisible);
			leftAd.SetVisibility(isVisible);
		}

		/// <summary>
		/// Only hides the banners; they are kept for reuse by the next Init.
		/// </summary>
		public override void Dispose()
		{
			leftAd.Hide();
			rightAd.Hide();
		}
	}
}
