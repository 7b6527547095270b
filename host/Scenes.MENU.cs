// 01_Q_Main, the legacy 20-tile MENU layer's own content as the scene file held it (nothing in the game switches
// to this layer): the tiles make their own MENU_01..MENU_20 buttons, so the layer keeps only its other buttons, in
// a row below the tiles; the question fade with its sprite; the next-question button with its animator.
using System.Linq;
using UnityEngine;

static partial class Scenes
{
    static void MENULayer(GameObject layer)
    {
        // Labels 1..QUESTION_NUM are the tile buttons. They are removed here because the tiles
        // create their own buttons.
        var tiles = Enumerable.Range(1, GameData.QUESTION_NUM).Select(i => (ButtonScript.ButtonLabel)i).ToArray();
        RemoveButtons(layer, tiles);
        // Collected after the removal so only the remaining buttons get a slot; passing true
        // includes inactive ones.
        var others = layer.GetComponentsInChildren<ButtonScript>(true);
        // Row starts at x = -4.2 with a step of 1.4, so indices 0, 3 and 6 sit at -4.2, 0 and 4.2.
        for (int i = 0; i < others.Length; i++)
            others[i].transform.localPosition = new Vector3(-4.2f + i * 1.4f, -3.0f, 0);

        var menu = layer.GetComponent<MenuLayerScript>();
        var fade = Child(layer, "FadeQuestion");
        var fadeSprite = fade.AddComponent<SpriteRenderer>();
        var fadeScript = fade.AddComponent<FadeScript>();
        fadeScript.m_Sprite = fadeSprite;
        Set(menu, "m_FadeQuestion", fadeScript);
        var next = Child(layer, "NextButton");
        next.AddComponent<Animator>();
        Set(menu, "m_NextButton", next);
    }
}
