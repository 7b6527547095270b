/*
 * Sets up a trigger-enter clear check with false as its second argument. It chains a clear action
 * onto the returned object that recolors the field_bottom object with m_Color.
 */
using UnityEngine;

public class Question575 : QuestionBase
{
    private const string COLLISION = "Question575_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER,false).AddOnClearAction((GameObject pObject) =>
            {
                GameObject.FindGameObjectWithTag("field_bottom").SetColor(m_Color);
            });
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
