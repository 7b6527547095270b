// 01_Q_Main, the TITLE layer's own content as the scene file held it.
using UnityEngine;

static partial class Scenes
{
    // The unlock-code result dialog (UI.InputUnlockKeyResultDialog) is only its picture: it is closed by a tap
    // anywhere, on the layer's full-screen TITLE_RESULT_DIALOG button, which lies on the connection dialog's input
    // layer (TitleLayerScript switches InputManagerScript to it while the result shows, and back on the tap).
    // The invite-code entry's buttons are "Input" and "Send", the names TitleLayerScript hides them by.
    static void TITLELayer(GameObject layer)
    {
        ResultDialogClose(layer, ButtonScript.ButtonLabel.TITLE_RESULT_DIALOG);
        layer.transform.Find(ButtonScript.ButtonLabel.TITLE_CODE_INPUT.ToString()).name = "Input";
        layer.transform.Find(ButtonScript.ButtonLabel.TITLE_CODE_SEND.ToString()).name = "Send";
    }
}
