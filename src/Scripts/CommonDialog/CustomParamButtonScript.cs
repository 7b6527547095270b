/*
 * A Button subclass that, on Start, replaces its click event with one passing the string
 * ButtonArgs to ClickEvent, so one handler can serve several buttons told apart by that string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// ボタンに文字列を渡すためのクラス
public class CustomParamButtonScript : Button
{
	// ボタンが押された時に実際に投げる値
	[HideInInspector]
	public string ButtonArgs{ get; set; }
	// 実行する処理を格納する用
	[HideInInspector]
	public UnityAction<string> ClickEvent{ get; set; }

	/// <summary>
	/// Awake only forwards to the base; Start then discards any onClick listeners added earlier,
	/// including Inspector ones.
	/// </summary>
	protected override void Awake()
	{
		// UnityのAwakeをコール
		base.Awake();
	}

	// UnityのStartをコール
	protected override void Start()
	{
		// UnityのStartをコール
		base.Start();
		// 登録時に必要な型（ボタンイベント）をポインタアクセスし外部登録でインスタンス生成
		Button.ButtonClickedEvent _event = new Button.ButtonClickedEvent();
		// ボタンイベントに文字列をコール・登録
		// こうしておくことにより、ボタンのクラスから文字列を返すコール「OnClickEvent」が呼び出される
		_event.AddListener(OnClickEvent);
		// 文字列をコール・登録したボタンイベントを登録
		base.onClick = _event;
	}

	// ボタンを押した瞬間のコール
	private void OnClickEvent()
	{
		// コールがNullだったら何もしない
		if (ClickEvent == null)
		{
			// With no ClickEvent set, a click does nothing.
			return;
		}
		// 処理の開始
		ClickEvent.Invoke(this.ButtonArgs);
	}
}
