/*
 * String identifiers for ad spots, each naming a screen and a position or format. Because they are
 * const, the values are compiled into each caller, so changing one means recompiling every
 * assembly that uses it. Left and Right variants are separate spots, each with its own string.
 */
namespace jp.co.lanvivia.ad
{
	public static class SpotIdentifierConstants
	{
		public const string SPOT_STAGESELECT_VERTICAL_LEFT = "StageSelect_Vertical_Left";

		public const string SPOT_STAGESELECT_VERTICAL_RIGHT = "StageSelect_Vertical_Right";

		public const string SPOT_QUESTIONSELECT_VERTICAL_LEFT = "QuestionSelect_Vertical_Left";

		public const string SPOT_QUESTIONSELECT_VERTICAL_RIGHT = "QuestionSelect_Vertical_Right";

		public const string SPOT_QUESTIONSELECT_HORIZONTAL_CENTER = "QuestionSelect_Horizontal_Center";

		public const string SPOT_QUESTIONSELECT_HORIZONTAL_LEFT = "QuestionSelect_Horizontal_Left";

		public const string SPOT_QUESTIONSELECT_HORIZONTAL_RIGHT = "QuestionSelect_Horizontal_Right";

		public const string SPOT_Q_INGAME_VERTICAL_LEFT = "Q_InGame_Vertical_Left";

		public const string SPOT_Q_INGAME_VERTICAL_RIGHT = "Q_InGame_Vertical_Right";

		public const string SPOT_CRAFT_INGAME_VERTICAL_LEFT = "Craft_InGame_Vertical_Left";

		public const string SPOT_CRAFT_INGAME_VERTICAL_RIGHT = "Craft_InGame_Vertical_Right";

		/// <summary>
		/// Each result screen, Q and Craft, has two spots, an Interstitial and a Banner.
		/// </summary>
		public const string SPOT_Q_RESULT_INTERSTITIAL = "Q_Result_Interstitial";

		public const string SPOT_CRAFT_RESULT_INTERSTITIAL = "Craft_Result_Interstitial";

		public const string SPOT_Q_RESULT_BANNER = "Q_Result_Banner";

		public const string SPOT_CRAFT_RESULT_BANNER = "Craft_Result_Banner";

		/// <summary>
		/// Three spot strings share the Craft_QuestionList prefix and differ only by a suffix or by
		/// having none.
		/// </summary>
		public const string SPOT_CRAFT_QUESTIONLIST = "Craft_QuestionList";

		public const string SPOT_CRAFT_QUESTIONLIST_RECTANGLE = "Craft_QuestionList_Rectangle";

		public const string SPOT_CRAFT_QUESTIONLIST_BOTTOM = "Craft_QuestionList_Bottom";

		public const string SPOT_CRAFT_MYLIST_INTERSTITIAL = "Craft_MyList_Interstitial";

		public const string SPOT_CRAFT_DETAIL_CLOSED_INTERSTITIAL = "Craft_Detail_Closed_Interstitial";
	}
}
