/*
 * A question list item that shows a thumbnail and a clear count, and can swap its question button
 * for a view-mode button.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.zenvelia.resman.res;

public class QuestionClearItemScript : QuestionItemBaseScript {

	#region SerializeField
	[SerializeField]
	private CustomParamButtonScript m_ViewMode = null;
	[SerializeField]
	private Text m_ClearNum = null;
	[SerializeField]
	private Image m_Thumbnail = null;
	#endregion

	public override void SetThumbnail( Sprite _thumb ) {
		m_Thumbnail.sprite = _thumb;
		m_Thumbnail.color = Color.white;
	}

	public override void DisposeThumbnail() {
		m_Thumbnail.sprite = null;
		// A clear colour hides the Image, which would otherwise draw a solid rectangle with no
		// sprite.
		m_Thumbnail.color = Color.clear;
	}

	public void SetClearNum( string _clearNum ) {
		m_ClearNum.text = _clearNum;
	}

	public override void ChangeViewMode( bool _isView ) {
		base.ChangeViewMode( _isView );
		if( _isView == true ) {
			// The view-mode button takes over the question button's arguments and click handler,
			// and only one of the two buttons is active.
			m_ViewMode.ButtonArgs = QuestionButton.ButtonArgs;
			m_ViewMode.ClickEvent = QuestionButton.ClickEvent;
		}
		else {
			m_ViewMode.ButtonArgs = string.Empty;
			m_ViewMode.ClickEvent = null;
		}
		QuestionButton.gameObject.SetActive( !_isView );
		m_ViewMode.gameObject.SetActive( _isView );
	}

} // QuestionClearItemScript
