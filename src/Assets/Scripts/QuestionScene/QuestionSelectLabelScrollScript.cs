/*
 * Moves a ring of Text labels in step with the question list's scrolling and rewrites them as
 * InfiniteScroll recycles items. A drag begins with InitializeLabelScrollParam recording each
 * label's position and the view's starting y. In the moving scroll states, each label is then
 * offset from its recorded position in proportion to the distance scrolled. UpdateTextLabels moves
 * the bottom label to the top, or the top label to the bottom, with new text. ExecStopScroll
 * applies the final offset and discards the recorded positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestionSelectLabelScrollScript : MonoBehaviour {
	/// <summary>
	/// Spacing between neighbouring labels; labels also travel this far for each PAGE_HEIGHT of
	/// content scroll.
	/// </summary>
	private const float LABEL_INTERVAL = 90.0f;
	[HideInInspector]
	public QuestionCustomScrollRect m_CustomScrollRect = null;
	[HideInInspector]
	public InfiniteScroll m_InifiniteScroll = null;
	#region SerializeField
	[SerializeField]
	private List<Text> m_LabelItems = null;
	#endregion

	/// <summary>
	/// Label positions captured at the start of a drag, indexed like m_LabelItems and cleared by
	/// ExecStopScroll.
	/// </summary>
	private List<Vector3> m_LabelInitPos = null;

	/// <summary>
	/// Each update in UpdateTextLabels leaves m_BotIndex one wrapped step before m_TopIndex.
	/// </summary>
	private int m_TopIndex = 0;
	private int m_BotIndex = 0;

	private float m_InPageLocalY = 0.0f;

	private float m_StartLocalY = 0.0f;
	private int m_StartCenterIndex = 0;
	private int m_PrevCenterIndex = 0;
	/// <summary>
	/// Keeps positions from being recorded twice within one scroll; a repeated BEGIN_DRAG would
	/// otherwise append a second set to m_LabelInitPos.
	/// </summary>
	private bool m_InitScroll = false;

	#region mono
	private void Awake() {
		m_InitScroll = false;
		m_LabelInitPos = new List<Vector3>();
		m_TopIndex = 0;
		m_BotIndex = m_LabelItems.Count - 1;
	}
	#endregion

	public void InitializeLabelScroll() {

		m_InPageLocalY = m_CustomScrollRect.ViewRect.localPosition.y;
	}

	public void Execute( QuestionCustomScrollRect.ScrollState _state ) {
		switch( _state ) {
		// IDLE leaves the labels in place, while every moving state recomputes their offset from
		// the drag-start baseline.
		case QuestionCustomScrollRect.ScrollState.IDLE:
			break;
		case QuestionCustomScrollRect.ScrollState.BEGIN_DRAG:
			InitializeLabelScrollParam();
			break;

		case QuestionCustomScrollRect.ScrollState.END_DRAG:
		case QuestionCustomScrollRect.ScrollState.DRAG:
		case QuestionCustomScrollRect.ScrollState.SMOOTH:
		case QuestionCustomScrollRect.ScrollState.TARGET_SELECT:
		case QuestionCustomScrollRect.ScrollState.TARGET_SCROLL:
			ExecLabelScroll();
			break;
		}

	} // Execute

	public void InitializeLabelScrollParam() {

		if( m_InitScroll == false ) {
			InitMovePos();
			m_InitScroll = true;
			m_StartLocalY = m_CustomScrollRect.ViewRect.localPosition.y;
			m_StartCenterIndex = m_CustomScrollRect.GetCenterItemIndex();
			m_PrevCenterIndex = m_StartCenterIndex;
		}
	} // InitializeLabelScrollParam


	// スクロールを実行
	private void ExecLabelScroll() {

		float currLocalY = m_CustomScrollRect.ViewRect.localPosition.y;							// 現状のローカル位置を取得
		// This value is positive when the view has moved up since the drag began, which moves the
		// labels up as well.
		float scrollDiff = currLocalY - m_StartLocalY;										// 差分を算出
		int diffCenterIndex = (int)( scrollDiff / QuestionCustomScrollRect.PAGE_HEIGHT );			// 対象中央インデックス変化量を計算
		int wrapCenterIndex = UtilityManagerScript.WrapAround( m_StartCenterIndex + diffCenterIndex, 0, m_InifiniteScroll.InstanceItemCount );
		// A scroll of one and a half pages gives a ratio of 1.5, so each label moves 1.5 * 90 =
		// 135 from its recorded y.
		float updateRatio = Mathf.Abs( scrollDiff ) / QuestionCustomScrollRect.PAGE_HEIGHT;
		int updateDir = ( scrollDiff > 0 ) ? 1 : -1;
		// ラベル更新
		MoveLabelPosition( updateRatio, updateDir );
	} // ExecLabelScroll


	/// <summary>
	/// ラベルの表示位置を更新する
	/// </summary>
	/// <param name="_ratio"></param>
	/// <param name="_direction"></param>
	private void MoveLabelPosition( float _ratio, int _direction ) {

		int maxLabel = m_LabelItems.Count;
		int count = 0;
		// Walks each label once, starting from the top; this relies on m_LabelInitPos having been
		// filled by a BEGIN_DRAG.
		for( int i = m_TopIndex; i < m_TopIndex + maxLabel; i++ ) {
			int wrapIndex = UtilityManagerScript.WrapAround( i, 0, maxLabel );
			MovePos( m_LabelItems[ wrapIndex ].transform, ( _direction > 0 ), _ratio, m_LabelInitPos[ wrapIndex ].y, 0.0f );
		}
	}// MoveLabelPosition


	/// <summary>
	/// ラベル初期位置を記録する
	/// </summary>
	private void InitMovePos() {
		foreach( Text label in m_LabelItems ) {
			m_LabelInitPos.Add( label.transform.localPosition );
		}
	}// InitMovePos


	/// <summary>
	/// ラベル初期位置を更新する
	/// </summary>
	private void UpdateInitMovePos() {
		for( int i = 0, size = m_LabelInitPos.Count; i < size; i++ ) {
			Vector3 pos = m_LabelInitPos[ i ];
			pos.y += LABEL_INTERVAL;
			m_LabelInitPos[ i ] = pos;
		}
	}// UpdateInitMovePos


	/// <summary>
	/// ラベル文字をセットする
	/// </summary>
	/// <param name="_text"></param>
	/// <param name="_index"></param>
	public void SetTextLabel( string _text, int _index ) {
		// InfiniteScroll passes item indices here, so there must be at least as many labels as
		// pooled items.
		m_LabelItems[ _index ].text = _text;
	}// SetTextLabel


	/// <summary>
	/// ラベル文字とインデックを更新する
	/// </summary>
	/// <param name="_isMoveTop"></param>
	/// <param name="_text"></param>
	public void UpdateTextLabels( bool _isMoveTop, string _text ) {

		// The bottom label goes one interval above the top label's recorded y. With five labels,
		// top 0 and bottom 4, label 4 moves above label 0, and then top becomes 4 and bottom
		// becomes 3.
		if( _isMoveTop == true ) {
			Transform moveTrans = m_LabelItems[ m_BotIndex ].transform;
			Vector3 pos = moveTrans.localPosition;
			Vector3 startPos = m_LabelInitPos[ m_TopIndex ];
			pos.y = startPos.y + LABEL_INTERVAL;
			moveTrans.localPosition = pos;
			// The recorded position is replaced so that later offsets start from the label's new
			// slot.
			m_LabelInitPos[ m_BotIndex ] = moveTrans.localPosition;

			SetTextLabel( _text, m_BotIndex );
			m_TopIndex = m_BotIndex;
			m_BotIndex--;
			m_BotIndex = UtilityManagerScript.WrapAround( m_BotIndex, 0, m_LabelItems.Count );
		}
		else {
			// This mirrors the case above: with top 0 and bottom 4, label 0 goes one interval
			// below label 4, bottom becomes 0 and top becomes 1.
			Transform moveTrans = m_LabelItems[ m_TopIndex ].transform;
			Vector3 pos = moveTrans.localPosition;
			pos.y = m_LabelInitPos[ m_BotIndex ].y - LABEL_INTERVAL;
			moveTrans.localPosition = pos;
			m_LabelInitPos[ m_TopIndex ] = moveTrans.localPosition;

			SetTextLabel( _text, m_TopIndex );
			m_BotIndex = m_TopIndex;
			m_TopIndex++;
			m_TopIndex = UtilityManagerScript.WrapAround( m_TopIndex, 0, m_LabelItems.Count );
		}
	}// UpdateTextLabels


	/// <summary>
	/// ラベルの座標位置を変更する
	/// </summary>
	/// <param name="_trans"></param>
	/// <param name="_isDown"></param>
	/// <param name="_ratio"></param>
	/// <param name="_defaultPosY"></param>
	/// <param name="_defaultPosX"></param>
	private void MovePos( Transform _trans, bool _isDown, float _ratio, float _defaultPosY, float _defaultPosX ) {
		Vector3 changedPos = _trans.localPosition;
		if( _isDown == true ) {
			changedPos.y = _defaultPosY + ( _ratio * LABEL_INTERVAL );
		}
		else {
			changedPos.y = _defaultPosY - ( _ratio * LABEL_INTERVAL );
		}
		_trans.localPosition = changedPos;
	}// MovePos


	/// <summary>
	/// 現状のローカル位置と停止座標から、更新処理を実行
	/// </summary>
	public void ExecStopScroll() {

		float currLocalY = m_CustomScrollRect.ViewRect.localPosition.y;							// 現状のローカル位置を取得
		float scrollDiff = currLocalY - m_StartLocalY;										// 差分を算出
		int diffCenterIndex = (int)( scrollDiff / QuestionCustomScrollRect.PAGE_HEIGHT );			// 対象中央インデックス変化量を計算
		int wrapCenterIndex = UtilityManagerScript.WrapAround( m_StartCenterIndex + diffCenterIndex, 0, m_InifiniteScroll.InstanceItemCount );
		float updateRatio = Mathf.Abs( scrollDiff ) / QuestionCustomScrollRect.PAGE_HEIGHT;
		int updateDir = ( scrollDiff > 0 ) ? 1 : -1;
		// ラベル更新
		MoveLabelPosition( updateRatio, updateDir );
		// Resetting the flag and the list lets the next BEGIN_DRAG record fresh positions and a
		// new start y.
		m_InitScroll = false;
		m_LabelInitPos.Clear();
	} // ExecStopScroll


} // QuestionSelectLabelScrollScript
