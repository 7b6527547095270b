// The QUESTION_SELECT layer's content in scene 01_Q_Main: the "BackGround" behind the question pages, two sprites
// that cross-fade while the pages scroll, each with a black square per question (shown until its hint is watched).
using UnityEngine;

static partial class Scenes
{
    static void QUESTION_SELECTLayer(GameObject layer)
    {
        var bg = Child(layer, "BackGround");
        var control = bg.AddComponent<BackGroundControllerScript>();
        control.m_Front = BackGroundSprite(bg.transform, "Front", out control.m_FrontBlackBGScript);
        control.m_Back = BackGroundSprite(bg.transform, "Back", out control.m_BackBlackBGScript);
    }

    static SpriteRenderer BackGroundSprite(Transform parent, string name, out QuestionBigBGControllerScript blackBG)
    {
        var go = Child(parent.gameObject, name);
        var sprite = go.AddComponent<SpriteRenderer>();
        var squares = new System.Collections.Generic.List<SpriteRenderer>();
        for (int i = 0; i < GameData.QUESTION_NUM; i++)
        {
            var square = Child(go, "BlackSquare" + i);
            square.transform.localPosition = new Vector3(-3.2f + (i % 5) * 1.6f, 1.6f - (i / 5) * 1.1f, 0);
            squares.Add(square.AddComponent<SpriteRenderer>());
        }
        blackBG = go.AddComponent<QuestionBigBGControllerScript>();
        Set(blackBG, "m_BlackSquares", squares);
        return sprite;
    }
}
