/*
 * Plays open and close animations for a popup holding a web view, and blocks input until the
 * animator reaches the matching idle state. OpenURL and the close button's callback, wired in
 * Start, each set the two animator bools and run the same coroutine, which then loads the URL or
 * cancels loading.
 */
using UnityEngine;
using System.Collections;

public class CollaboPopupWindow : MonoBehaviour {

	private const string OPEN_KEY	= "isOpen";
	private const string CLOSE_KEY	= "isClose";
	private const string OPEN = "collabo@open";
	private const string CLOSE = "collabo@close";

	public Animator m_AnimController;
	public ButtonScript m_CloseButton;
	public UnityWebView m_WebView;

	private bool m_IsEnd;

	public bool IsEnd
	{
		get	{	return m_IsEnd;	}
	}

	// Use this for initialization
	void Start () {
		m_CloseButton.Callback = OnClose;
	}

	public void OpenURL(string _url)
	{
		// IsEnd stays false until a close animation has fully finished.
		m_IsEnd = false;
		m_AnimController.SetBool(CLOSE_KEY, false);
		m_AnimController.SetBool(OPEN_KEY, true);
		StartCoroutine(WindowAnimation("Open_Idle", false, _url));
	}
	void OnClose()
	{
		m_AnimController.SetBool(OPEN_KEY, false);
		m_AnimController.SetBool(CLOSE_KEY, true);
		StartCoroutine(WindowAnimation("Close_Idle", true));
		// The web view is hidden at once, before the close animation completes.
		m_WebView.SetVisibility(false);
	}
	IEnumerator WindowAnimation(string _name, bool _isClose, string _url="")
	{
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
		yield return new WaitForSeconds(0.2f);
		// Polls layer 0 once per frame; if the named state is never reached, input stays disabled.
		while (true) {
			AnimatorStateInfo asi	= m_AnimController.GetCurrentAnimatorStateInfo(0);
			if (asi.IsName(_name))	break;
			yield return null;
		}
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
		if (_isClose) {
			m_WebView.CancelLoading();
			m_IsEnd			= true;
		}	else	{
			Debug.Log(_url);
			m_WebView.LoadURL(_url);
		}
	}
}
