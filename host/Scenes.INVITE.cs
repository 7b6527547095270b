// 01_Q_Main, the INVITE layer's own content as the scene file held it: the five invite keys (one goes for each
// friend who entered this device's code), the all-unlocked mark, the code input area with its buttons, and the
// result dialog's close button (full screen, on the connection dialog's input layer, which the layer switches to
// while the result shows).
using UnityEngine;

static partial class Scenes
{
    static void INVITELayer(GameObject layer)
    {
        var invite = layer.GetComponent<InviteLayerScript>();
        invite.m_UnlockKeys = new GameObject[GameData.SNS_UNLOCK_KEY_MAX];
        for (int i = 0; i < invite.m_UnlockKeys.Length; i++)
        {
            invite.m_UnlockKeys[i] = Child(layer, "UnlockKey" + (i + 1));
            invite.m_UnlockKeys[i].AddComponent<SpriteRenderer>();
            invite.m_UnlockKeys[i].transform.localPosition = new Vector3(-2f + i, 1.2f, 0);
        }
        Set(invite, "m_AllUnloked", Child(layer, "AllUnlocked"));
        invite.m_AllUnloked.AddComponent<SpriteRenderer>();

        Set(invite, "m_InputArea", Child(layer, "InputArea"));
        Set(invite, "m_InputTextObject", Child(invite.m_InputArea, "InputText"));
        invite.m_InputTextObject.AddComponent<TextMesh>().text = "TAP";
        Set(invite, "m_InviteCode", Child(invite.m_InputArea, "InviteCode").AddComponent<TextMesh>());
        foreach (var label in new[] { ButtonScript.ButtonLabel.INVITE_INPUT, ButtonScript.ButtonLabel.INVITE_SEND })
            layer.transform.Find(label.ToString()).SetParent(invite.m_InputArea.transform, true);

        ResultDialogClose(layer, ButtonScript.ButtonLabel.INVITE_RESULT_DIALOG);
    }
}
