/*
 * Base class for question list items. It sets the question number and clear-count labels and
 * exposes the button, while its thumbnail and view-mode hooks do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionItemBaseScript : MonoBehaviour {

	[SerializeField]
	private Text m_ClearPeople = null;
	[SerializeField]
	private Text m_QuestionNo = null;
	[SerializeField]
	private CustomParamButtonScript m_Button = null;

	public CustomParamButtonScript QuestionButton {
		get {
			return m_Button;
		}
	}

	public void SetQuestionNo( string _questionNo ) {
		m_QuestionNo.text = _questionNo;
	}

	public void SetClearPeople( string _clearPeople ) {
		m_ClearPeople.text = _clearPeople;
	}

	public virtual void SetThumbnail( Sprite _thumb ) {}

	public virtual void DisposeThumbnail() {}

	public virtual void ChangeViewMode( bool _isView ) {}

}
