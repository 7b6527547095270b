/// <summary>
/// ゲーム内で使うタグ名
/// </summary>
public static class TagManager
{
	/// <summary>
	/// Each value must match a project tag exactly, including case.
	/// </summary>
	public const string CHECK_TARGET		= "check_target";
	public const string CLEAR_TARGET		= "clear_target";
	public const string QUEST_ITEM			= "quest_item";
	public const string FIELD_LEFT			= "field_left";
	public const string FIELD_RIGHT			= "field_right";
	public const string FIELD_BOTTOM		= "field_bottom";
	/// <summary>
	/// Unity's built-in tag for objects that have no tag.
	/// </summary>
	public const string UNTAGGED			= "Untagged";
	public const string LEFT_CLEAR_TARGET	= "left_clear_target";
	public const string RIGHT_CLEAR_TARGET	= "right_clear_target";
	public const string LEFT_CHECK_TARGET	= "left_check_target";
	public const string CHECK_AREA			= "check_area";
}
