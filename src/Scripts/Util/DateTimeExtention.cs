using System;

/// <summary>
/// DateTime の拡張
/// </summary>
public static class DateTimeExtention
{
	private static readonly string[] DAY_OF_WEEK_JP = { "日", "月", "火", "水", "木", "金", "土" };

	/// <summary>
	/// 曜日を日本語一文字で返す
	/// </summary>
	public static string GetDayOfWeekJP( this DateTime _time )
	{
		return DAY_OF_WEEK_JP[(int)_time.DayOfWeek];
	}
}
