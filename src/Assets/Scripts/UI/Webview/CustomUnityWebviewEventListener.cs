/*
 * Extends the event listener so that a failed load is logged and then passed to the web view's
 * CancelLoading.
 */
using UnityEngine;

public class CustomUnityWebviewEventListener : UnityWebViewEventListener
{
    [SerializeField]
    private UnityWebView m_WebViewScript;

    public override void OnLoadFailed(string pDescription)
    {
        base.OnLoadFailed(pDescription);
        m_WebViewScript.CancelLoading();
    }
}
