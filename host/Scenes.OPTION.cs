// The option layer's own content in 01_Q_Main: the sound toggle and the buttons of the layer itself; the buttons
// of the save-transfer dialogs are in the dialogs' views (UI/ui_0000NN_Transfer*Dialog), not on the layer.
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    static readonly ButtonScript.ButtonLabel[] OptionDialogButtons =
    {
        ButtonScript.ButtonLabel.OPT_MIGRATION_CODE_INPUT, ButtonScript.ButtonLabel.OPT_MIGRATION_CODE_SEND,
        ButtonScript.ButtonLabel.OPT_MIGRATION_DIALOG_CLOSE, ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_BACK,
        ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_CLOSE, ButtonScript.ButtonLabel.OPT_TRANSFER_CAUTION_NEXT,
        ButtonScript.ButtonLabel.OPT_TRANSFER_CHECK_NO, ButtonScript.ButtonLabel.OPT_TRANSFER_CHECK_YES,
        ButtonScript.ButtonLabel.OPT_TRANSFER_ENTER_ID, ButtonScript.ButtonLabel.OPT_TRANSFER_ID_PUBLISH,
        ButtonScript.ButtonLabel.OPT_TRANSFER_ID_RESULT,
    };

    static void OPTIONLayer(GameObject layer)
    {
        RemoveButtons(layer, OptionDialogButtons);

        // サウンドのオン・オフ: ToggleButtonScript(ボタン・アイコン・文字の3枚の画像)
        var sound = layer.transform.Find(ButtonScript.ButtonLabel.OPT_SOUND.ToString()).gameObject;
        Object.DestroyImmediate(sound.GetComponent<ButtonScript>());
        sound.tag = "toggle_button";
        var toggle = sound.AddComponent<ToggleButtonScript>();
        toggle.m_ButtonLabel = ButtonScript.ButtonLabel.OPT_SOUND;
        toggle.m_SpriteRenderers = new[] { sound.GetComponent<SpriteRenderer>(), Child(sound, "Icon").AddComponent<SpriteRenderer>(), Child(sound, "Moji").AddComponent<SpriteRenderer>() };
    }

    // The buttons a layer's dialogs hold, taken off the layer.
    static void RemoveButtons(GameObject layer, ButtonScript.ButtonLabel[] labels)
    {
        foreach (var b in layer.GetComponentsInChildren<ButtonScript>(true).Where(b => labels.Contains(b.m_ButtonLabel)).ToList())
            Object.DestroyImmediate(b.gameObject);
    }
}
