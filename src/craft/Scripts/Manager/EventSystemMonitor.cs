using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// イベントシステム監督クラス.
/// </summary>
public class EventSystemMonitor
{
	/// <summary>
	/// イベントシステム.
	/// </summary>
	private static EventSystem m_EventSystem = null;
	
	/// <summary>
	/// アクティブ設定.
	/// </summary>
	/// <param name="_flag">Whether or not GameObject is active. (アクティブがどうか) </param>
	public static void SetActive(bool _flag)
	{
		// イベントシステムが未取得の場合は取得
		if (m_EventSystem == null) {
			// カレントを取得
			if (EventSystem.current == null) {
				return;
			}
			
			m_EventSystem = EventSystem.current;
		}
		
		// アクティブ設定
		m_EventSystem.gameObject.SetActive (_flag);
	}
	
	/// <summary>
	/// アクティブかどうか.
	/// </summary>
	/// <returns><c>true</c>:アクティブ <c>false</c>:非アクティブ</returns>
	public static bool IsActive()
	{
		// イベントシステムが未取得の場合は取得
		if (m_EventSystem == null) {
			// カレントを取得
			if (EventSystem.current == null) {
				return false;
			}
			
			m_EventSystem = EventSystem.current;
		}
		
		return m_EventSystem.IsActive();
	}
}
