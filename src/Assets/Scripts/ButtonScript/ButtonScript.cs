/*
 * Shows m_DownSprite while pressed and returns to the recorded default sprite on release. A press
 * calls CallbackMouseDown. An executed release goes to only one handler, chosen in priority order.
 * ChangeDefaultSprite replaces both sprites, so a later release restores the new default.
 */
using UnityEngine;
using System;

/// <summary>
/// TextMeshの画面で使うボタン
/// InputManagerScriptが押下・離しを伝える。離した時はCallback、CallbackParams、
/// どちらもなければ親をたどってButtonFunction(m_ButtonLabel)を呼ぶ(各レイヤー・ダイアログが処理する)
/// </summary>
public class ButtonScript : MonoBehaviour
{
	/// <summary>
	/// ボタンの種類。100未満はメニュー(20枚のパネル)のボタン
	/// </summary>
	public enum ButtonLabel
	{
		/// <summary>
		/// MENU_01 starts at 1, so MENU_01 to MENU_20 equal their panel numbers 1–20, and MENU_NEXT
		/// to MENU_SHOP_BUTTON are 21–27.
		/// </summary>
		MENU_01 = 1, MENU_02, MENU_03, MENU_04, MENU_05, MENU_06, MENU_07, MENU_08, MENU_09, MENU_10,
		MENU_11, MENU_12, MENU_13, MENU_14, MENU_15, MENU_16, MENU_17, MENU_18, MENU_19, MENU_20,
		MENU_NEXT, MENU_BACK, MENU_MENU, MENU_ITEM, MENU_TO_TITLE, MENU_UNLOCK_KEY, MENU_SHOP_BUTTON,

		/// <summary>
		/// Unity stores enum fields by number, so inserting a member shifts the saved label of
		/// every button after it.
		/// </summary>
		TITLE_START = 100, TITLE_CLOSE, TITLE_CODE_INPUT, TITLE_CODE_SEND, TITLE_FB_CONNECT, TITLE_INVITE_CODE, TITLE_RESULT_DIALOG,
		GAME_EXIT, GAME_HINT, GAME_NEXT, GAME_RESET,
		RESULT_CLOSE, RESULT_FB, RESULT_LINE, RESULT_MORE, RESULT_TWEET,
		OPT_AP, OPT_ASSETBUNDLE_DELETE, OPT_CLOSE, OPT_FOLLOW, OPT_ITEM, OPT_LANVIVIA_GAME, OPT_MIGRATION_CODE_INPUT,
		OPT_MIGRATION_CODE_SEND, OPT_MIGRATION_DIALOG_CLOSE, OPT_NICONAMA, OPT_OFFICIAL_LINK, OPT_RESTORE, OPT_SAVE_MIGRATION,
		OPT_SEND_FEEDBACK, OPT_SOUND, OPT_TRANSFER_CAUTION_BACK, OPT_TRANSFER_CAUTION_CLOSE, OPT_TRANSFER_CAUTION_NEXT,
		OPT_TRANSFER_CHECK_NO, OPT_TRANSFER_CHECK_YES, OPT_TRANSFER_ENTER_ID, OPT_TRANSFER_ID_PUBLISH, OPT_TRANSFER_ID_RESULT,
		ITEM_BUY1, ITEM_BUY2, ITEM_CLOSE, ITEM_FREE1, ITEM_FREE2, ITEM_RESTORE,
		INVITE_CLOSE, INVITE_FB, INVITE_INPUT, INVITE_RELOAD, INVITE_RESULT_DIALOG, INVITE_SEND, INVITE_TWEET, INVITE_UNLOCK,
		BALANCE_APP_GET, BALANCE_CLOSE,
		FB_CLOSE, FB_THUMB_BUTTON,
		INIT_MIGRATION_CODE_INPUT, INIT_MIGRATION_CODE_SEND, INIT_MIGRATION_DIALOG_CLOSE, INIT_SEND_SUPPORT,
		INIT_TRANSFER_CANCEL, INIT_UPDATE_NO, INIT_UPDATE_YES,
		EVENT_CALLBACK_FUNC,
	}

	public ButtonLabel		m_ButtonLabel;
	public Sprite			m_DownSprite;
	public SpriteRenderer	m_SpriteRenderer;

	public Action			Callback { get; set; }
	public Action			CallbackMouseDown { get; set; }
	public Action<string>	CallbackParams { get; set; }
	public string			Params { get; set; }

	private Sprite			m_DefaultSprite;

	void Awake()
	{
		if( m_SpriteRenderer == null ){
			m_SpriteRenderer = GetComponent<SpriteRenderer>();
		}
		if( m_SpriteRenderer != null ){
			// The sprite shown at Awake becomes the released sprite.
			m_DefaultSprite = m_SpriteRenderer.sprite;
		}
	}

	/// <summary>
	/// ボタンの通常時・押下時の画像を変更
	/// </summary>
	public void ChangeDefaultSprite( Sprite _default, Sprite _down )
	{
		m_DefaultSprite = _default;
		m_DownSprite = _down;
		if( m_SpriteRenderer != null ){
			m_SpriteRenderer.sprite = _default;
		}
	}

	/// <summary>
	/// ボタンの文字を設定
	/// </summary>
	public void SetButtonText( string _text )
	{
		TextMesh _textMesh = GetComponentInChildren<TextMesh>();
		if( _textMesh != null ){
			_textMesh.text = _text;
		}
	}

	/// <summary>
	/// 押された時
	/// </summary>
	public void ButtonDown()
	{
		if( m_SpriteRenderer != null && m_DownSprite != null ){
			// Records the current sprite as the default only when none was recorded yet.
			m_DefaultSprite = m_DefaultSprite ?? m_SpriteRenderer.sprite;
			m_SpriteRenderer.sprite = m_DownSprite;
		}
		if( CallbackMouseDown != null ){
			CallbackMouseDown();
		}
	}

	/// <summary>
	/// 離された時(_execute:ボタンの処理を実行する)
	/// </summary>
	public void ButtonUp( bool _execute )
	{
		if( m_SpriteRenderer != null && m_DefaultSprite != null ){
			m_SpriteRenderer.sprite = m_DefaultSprite;
		}
		// With false, the release only restores the sprite and no handler runs.
		if( !_execute ){ return; }

		if( Callback != null ){
			Callback();
		} else if( CallbackParams != null ){
			CallbackParams(Params);
		} else {
			// DontRequireReceiver means nothing happens, and no error is raised, when no parent
			// handles ButtonFunction.
			SendMessageUpwards("ButtonFunction", m_ButtonLabel, SendMessageOptions.DontRequireReceiver);
		}
	}
}
