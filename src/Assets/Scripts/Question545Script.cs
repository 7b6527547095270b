/*
 * Runs in zero gravity and wraps each object tagged clear_target in a judged element that reacts
 * to collision entry. A cleared element is tinted with the inherited m_Color, and a reset paints
 * it white again.
 */
using UnityEngine;

public class Question545 : QuestionBase
{
    private const string COLLISION = "Question545_Collision";

    // Use this for initialization
    protected override void Start()
    {
        // 0G

        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        GameObject[] l_ClearTargets = GameObject.FindGameObjectsWithTag("clear_target");
        for (int l_Loop = 0; l_Loop < l_ClearTargets.Length; l_Loop++)
        {
            // Each iteration declares its own l_Element, so each lambda recolours only the object
            // it was built for.
            QuestionElement l_Element = l_ClearTargets[l_Loop].AddComponent<QuestionElement>();
            l_Element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
            l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "Untagged");
            l_Element.AddOnClearAction((GameObject pObject) =>
                {
                    l_Element.gameObject.SetColor(m_Color);
                });
            l_Element.AddOnResetAction((int pValue) =>
                {
                    // White is the reset colour whatever colour the sprite had before its first
                    // clear.
                    l_Element.gameObject.SetColor(Color.white);
                });
            l_Manager.AddElement(l_Element);
        }
    }

    // Update is called once per frame
    protected override void Update()
    {

        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
