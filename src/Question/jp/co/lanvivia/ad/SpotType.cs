/*
 * Ad spots with implicit values 0 to 18 in declared order. Inserting a member shifts the value of
 * every member after it.
 */
namespace jp.co.lanvivia.ad
{
	public enum SpotType
	{
		Spot_StageSelect_Right,
		Spot_StageSelect_Left,
		Spot_QuestionSelect_Right,
		Spot_QuestionSelect_Left,
		Spot_QuestionSelect_Bottom_Center,
		Spot_QuestionSelect_Bottom_Right,
		Spot_QuestionSelect_Bottom_Left,
		Spot_InGame_Rright,
		Spot_InGame_Left,
		Spot_Craft_InGame_Right,
		Spot_Craft_InGame_Left,
		Spot_Result,
		Spot_Craft_Result,
		Spot_Result_Banner,
		Spot_Craft_Result_Banner,
		Spot_Craft_QuestionList,
		Spot_Craft_QuestionList_Rectangle,
		Spot_Craft_QuestionList_Bottom,
		Spot_Craft_Mylist
	}
}
