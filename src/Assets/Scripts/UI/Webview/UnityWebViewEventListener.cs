/*
 * Default handlers for web view events, each taking a URL or an error text. Clicked links open
 * through Application.OpenURL, while load start, finish and failure are only logged. Subclasses
 * override these handlers to add behaviour.
 */
using UnityEngine;

public class UnityWebViewEventListener : MonoBehaviour
{
    public virtual void OnClickURL(string pUrl)
    {
        Application.OpenURL(pUrl);
    }

    public virtual void OnLoadStart(string pUrl)
    {
        Debug.Log(" *** OnLoadStart : " + pUrl);
    }

    public virtual void OnLoadFinish(string pUrl)
    {
        Debug.Log(" *** OnLoadFinish : " + pUrl);
    }

    public virtual void OnLoadFailed(string pDescription)
    {
        Debug.Log(" *** OnLoadFailed : " + pDescription);
    }
}
