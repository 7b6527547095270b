/// <summary>
/// タグ名(旧名)。中身はTagManagerと同じ
/// </summary>
public static class Tags
{
	/// <summary>
	/// Each constant refers to TagManager's, so a change there carries over here. Only six of
	/// TagManager's tags appear in this class.
	/// </summary>
	public const string CHECK_TARGET	= TagManager.CHECK_TARGET;
	public const string CLEAR_TARGET	= TagManager.CLEAR_TARGET;
	public const string QUEST_ITEM		= TagManager.QUEST_ITEM;
	public const string FIELD_LEFT		= TagManager.FIELD_LEFT;
	public const string FIELD_RIGHT		= TagManager.FIELD_RIGHT;
	public const string FIELD_BOTTOM	= TagManager.FIELD_BOTTOM;
}
