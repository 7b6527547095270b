/*
 * Hooks a retry callback and a cancel callback onto two serialized buttons, giving each button a
 * fresh click event, and clears both events again when the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConnectionFailedDialogScript : MonoBehaviour
{
	// リトライ、キャンセル二つのボタン。
	[SerializeField]
	private Button m_RetryButton;
	[SerializeField]
	private Button m_CancelButton;

	// ボタンのイベント登録処理
	public void InitializeDialogButton(UnityAction _retry, UnityAction _cancel)
	{
		// ボタンの登録の前に、Unityに用意された型を作る
		// ClickedButtonEventを作成（このダイアログのボタンが押されたときに発動するイベント）
		Button.ButtonClickedEvent _retryButtonEvent = new Button.ButtonClickedEvent();
		// 新しいイベントにメソッドを登録
		_retryButtonEvent.AddListener(_retry);
		// ボタンのインスタンスに、作ったイベントを登録
		m_RetryButton.onClick = _retryButtonEvent;

		// キャンセルボタンも同様
		Button.ButtonClickedEvent _cancelButtonEvent = new Button.ButtonClickedEvent();
		_cancelButtonEvent.AddListener(_cancel);
		m_CancelButton.onClick = _cancelButtonEvent;
	}

	// ダイアログ閉じる時にボタンの管理をしていたポインタを破棄
	public void DisposeButtonEvent()
	{
		// Drops the events built in InitializeDialogButton; it must run again before the callbacks
		// are wanted.
		m_RetryButton.onClick = null;
		m_CancelButton.onClick = null;
	}
}
