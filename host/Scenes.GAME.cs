// The GAME layer's content in scene 01_Q_Main: the root the question's prefab is put under (it comes alive when the
// layer opens, so a prefab's judge finds the stage class added after Instantiate), the field where lines are drawn,
// the clear mark, the result dialog, the clear count (an Animator playing Resources "Animator/ClearCount", heard by
// ClearCountListener) and the hint button's animator. The layer root is tagged "game" (ResultDialogScript and
// ResultEffectController find it so).
using UnityEngine;

static partial class Scenes
{
    static void GAMELayer(GameObject layer)
    {
        layer.tag = "game";
        var game = layer.GetComponent("GameLayerScript");   // internal to the game's assembly
        UnityEngine.Object.FindObjectOfType<QuestionManagerScript>().m_QuestRoot = Child(layer, "QuestRoot").transform;

        // The field: a drag over it draws (PhysicsDrawManagerScript tests the DrawAreaLayer), below the buttons.
        var area = Child(layer, PhysicsDrawManagerScript.VALID_DRAW_OBJECT_NAME);
        area.transform.localPosition = new Vector3(0, -1f, 0);
        area.layer = LayerMask.NameToLayer(PhysicsDrawManagerScript.DRAW_LAYER);
        area.AddComponent<BoxCollider2D>().size = new Vector2(9.6f, 4.4f);

        // The clear mark ("game_youdidit.png"), shown when the question is cleared.
        var result = Child(layer, "Result");
        result.AddComponent<SpriteRenderer>();
        result.SetActive(false);
        Set(game, "m_ResultObject", result);

        // The result dialog: its buttons sit on the dialog input layer.
        var dialog = Child(layer, "ResultDialog");
        var tryMe = Child(dialog, "TryMe");
        var resultDialog = dialog.AddComponent<ResultDialogScript>();
        resultDialog.m_TryMeObject = tryMe;
        Button(dialog.transform, ButtonScript.ButtonLabel.RESULT_CLOSE, 0, -2f, InputManagerScript.DIALOG_LAYER);
        Button(dialog.transform, ButtonScript.ButtonLabel.RESULT_TWEET, -3f, -1f, InputManagerScript.DIALOG_LAYER);
        Button(dialog.transform, ButtonScript.ButtonLabel.RESULT_LINE, -1f, -1f, InputManagerScript.DIALOG_LAYER);
        Button(dialog.transform, ButtonScript.ButtonLabel.RESULT_MORE, 1f, -1f, InputManagerScript.DIALOG_LAYER);
        Button(dialog.transform, ButtonScript.ButtonLabel.RESULT_FB, 3f, -1f, InputManagerScript.DIALOG_LAYER);
        dialog.SetActive(false);
        Set(game, "m_ResultDialogObject", resultDialog);

        // The hint button (made with the layer's buttons) plays "idle"/"scale" (Resources "Animator/HintButton").
        var hint = layer.transform.Find(ButtonScript.ButtonLabel.GAME_HINT.ToString()).gameObject;
        hint.AddComponent<Animator>().runtimeAnimatorController = Controller("HintButton");
        Set(game, "m_HintButton", hint);

        // The clear count shown while a clear condition holds.
        var count = Child(layer, "ClearCount");
        count.transform.localPosition = new Vector3(4f, 1.5f, 0);
        count.AddComponent<Animator>().runtimeAnimatorController = Controller("ClearCount");
        count.AddComponent<ClearCountListener>();
    }
}
