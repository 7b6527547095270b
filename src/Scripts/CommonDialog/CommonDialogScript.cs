/*
 * Shows a reusable message dialog with either one OK button or a left/right pair. A SetDialogParam
 * overload fills in the text, font size, labels and callbacks, hides the unused button group,
 * optionally shows the caution icon, then plays the open animation. A button press stores its key
 * and plays the close animation. Only once the Animator reaches the closed idle state does
 * DialogCloseEvent play the sound and invoke the callback matching the key, so callbacks run after
 * closing, not on the click itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CommonDialogScript : MonoBehaviour
{
	/// <summary>
	/// Keys compared in DialogCloseEvent against the string given to OnClickButton; any other key
	/// closes the dialog and plays the sound but invokes no callback.
	/// </summary>
	private const string BUTTON_OK = "ok";
	private const string BUTTON_LEFT = "left";
	private const string BUTTON_RIGHT = "right";

	/// <summary>
	/// Animator bool parameters; OpenDialog and OnClose always set one true and the other false.
	/// </summary>
	private const string OPEN_KEY = "isOpen";
	private const string CLOSE_KEY = "isClose";
	private const string OPEN = "collabo@open";
	private const string CLOSE = "collabo@close";

	[SerializeField]
	private Animator m_AnimController;

	[SerializeField]
	private Text m_DialogText;

	[SerializeField]
	private GameObject m_ButtonRoot;

	[SerializeField]
	private GameObject m_ButtonOKObject;

	[SerializeField]
	private Text m_ButtonOKText;

	[SerializeField]
	private Text m_ButtonLeftText;

	[SerializeField]
	private Text m_ButtonRightText;

	[SerializeField]
	private GameObject m_CautionIcon;

	[SerializeField]
	private RectTransform m_ScrollView;

	private UnityAction m_ButtonOkAction;
	private UnityAction m_ButtonLeftAction;
	private UnityAction m_ButtonRightAction;

	/// <summary>
	/// Key of the pressed button, kept until the close animation finishes so DialogCloseEvent can
	/// pick the callback.
	/// </summary>
	private string m_OnClickArgs;

	public void SetDialogParam(string _text, string _okText, UnityAction _okAction, int _fontSize ,bool _isIconActive)
	{
		m_DialogText.text = _text;
		m_DialogText.fontSize = _fontSize;
		m_ButtonOKText.text = _okText;
		m_ButtonOkAction = _okAction;
		// Hides the two-button group; the two-button overload hides the OK object instead.
		m_ButtonRoot.SetActive(false);

		m_CautionIcon.SetActive(_isIconActive);
		if (_isIconActive) {
			// Only the x of the scroll view's local position changes, to 45, to make room for the
			// icon; y and z keep their values.
			this.SetScrollViewPosition(new Vector3(45f, 0f ,0f));
		}

		OpenDialog ();
	}

	public void SetDialogParam(string _text, string _leftText, UnityAction _leftAction, string _rightText, UnityAction _rightAction, int _fontSize ,bool _isIconActive)
	{
		m_DialogText.text = _text;
		m_DialogText.fontSize = _fontSize;
		m_ButtonLeftText.text = _leftText;
		m_ButtonLeftAction = _leftAction;
		m_ButtonRightText.text = _rightText;
		m_ButtonRightAction = _rightAction;
		m_ButtonOKObject.SetActive(false);

		m_CautionIcon.SetActive(_isIconActive);
		if (_isIconActive) {
			this.SetScrollViewPosition (new Vector3(45f, 0f ,0f));
		}

		OpenDialog ();
	}

	private void SetScrollViewPosition(Vector3 _position)
	{
		Vector3 _scrollViewX = this.m_ScrollView.localPosition;
		_scrollViewX.x = _position.x;
		this.m_ScrollView.localPosition = _scrollViewX;
	}

	//閉じるボタンが押されたらファクトリーにその情報を渡す
	public void OnClickButton(string _args)
	{
		m_OnClickArgs = _args;
		this.OnClose ();
	}

	private void DialogCloseEvent()
	{
		//CommonDialogの終了を合図にならすので大丈夫
		SingletonScript<SoundManagerScript>.Instance.SEPlay (SoundManagerScript.SE.BUTTON);
		switch (m_OnClickArgs)
		{
		case BUTTON_OK:
			m_ButtonOkAction.Invoke();
			break;
		case BUTTON_LEFT:
			m_ButtonLeftAction.Invoke();
			break;
		case BUTTON_RIGHT:
			m_ButtonRightAction.Invoke();
			break;
		}
	}

	void Start ()
	{
	}
		
	private void OpenDialog()
	{
		m_AnimController.SetBool (CLOSE_KEY, false);
		m_AnimController.SetBool (OPEN_KEY, true);
		StartCoroutine (WindowAnimation ("Open_Idle" ,false));
	}

	private void OnClose()
	{
		m_AnimController.SetBool (OPEN_KEY, false);
		m_AnimController.SetBool (CLOSE_KEY, true);
		StartCoroutine (WindowAnimation ("Close_Idle" ,true));
	}

	private IEnumerator WindowAnimation(string _name, bool _isClose)
	{
		// Waits a fixed 0.2 seconds, then polls Animator layer 0 every frame until its current
		// state has the given name; the loop has no timeout, so the close callback waits for that
		// state.
		yield return new WaitForSeconds (0.2f);
		while (true)
		{
			var _asi = m_AnimController.GetCurrentAnimatorStateInfo (0);
			if (_asi.IsName( _name ))
			{
				break;
			}
			yield return null;
		}
		if (_isClose)
		{
			this.DialogCloseEvent ();
		}
	}
}
