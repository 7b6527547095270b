/*
 * Clears when the check_target object is within a 0 to 5 rotation limit while touching a
 * field_left object. A local flag, set by hit delegates and cleared on reset, feeds an update
 * delegate that rewrites the element's IsClear.
 */
using UnityEngine;
using System;

public class Question571 : QuestionBase
{
    private const string COLLISION = "Question571_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        QuestionElement l_Element = QuestionElement.Create(GameObject.FindGameObjectWithTag("check_target"));
        l_Element.SetClearRotationLimit(0.0f, 5.0f);

        // Elementの接触情報を取得
        bool l_IsTouched = false;
        l_Element.AddOnHitAction((Collision2D pCollision) =>
            {
                if (pCollision.gameObject.tag.Equals("field_left"))
                {
                    l_IsTouched = true;
                }
            }, (Collision2D pCollision) =>
            {
                if (pCollision.gameObject.tag.Equals("field_left"))
                {
                    l_IsTouched = false;
                }
            });

        // クリア判定にElementの接触情報を渡す
        l_Element.AddOnUpdateDelegate((int pValue) =>
        {
            // pValue is ignored, and IsClear is recomputed on each call, so leaving field_left or
            // turning past the limit sets it back to false.
            l_Element.IsClear = l_Element.CheckRotation() && l_IsTouched;
        });

        l_Manager.RegisterOnGameClearDelegate(() =>
            {
                // On game clear, the field_left object takes m_Color.
                GameObject.FindGameObjectWithTag("field_left").SetColor(m_Color);
            });

        RegisterResetDelegate(() =>
            {
                // Without this, a contact recorded before the reset would still count as touching
                // afterwards.
                l_IsTouched = false;
            });

        l_Manager.AddElement(l_Element);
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
