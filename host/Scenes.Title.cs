// 01_Q_Main, the TITLE layer's own content as the scene file held it.
using UnityEngine;

static partial class Scenes
{
    // The unlock-code result dialog (UI.InputUnlockKeyResultDialog) is only its picture: it is closed by a tap
    // anywhere, on the layer's full-screen TITLE_RESULT_DIALOG button, which lies on the connection dialog's input
    // layer (TitleLayerScript switches InputManagerScript to it while the result shows, and back on the tap).
    static void TITLELayer(GameObject layer)
    {
        var close = layer.transform.Find(ButtonScript.ButtonLabel.TITLE_RESULT_DIALOG.ToString()).gameObject;
        close.layer = LayerMask.NameToLayer(InputManagerScript.CONNECT_LAYER);
        close.transform.localPosition = Vector3.zero;
        close.GetComponent<BoxCollider2D>().size = new Vector2(9.6f, 6.4f);
    }
}
