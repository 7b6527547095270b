/*
 * Moves the TextArea object and holds quest items still, then makes the single clear_target a
 * trigger-enter element whose last argument is the number of check_target objects. Every
 * check_target that enters is switched off, hidden and made kinematic, so it can be counted only
 * once. A reset delegate turns all of them back on.
 */
using UnityEngine;
using System;

public class Question339 : QuestionBase
{
    private const string COLLISION = "Question339_Collision";

    private static Action<Collider2D> ana;

    protected override void Start()
    {
        base.Start();
        // The position is set absolutely, to x 1.59, y 0, z 1, not offset from where the text area
        // started.
        GameObject.Find("TextArea").transform.position =new Vector3(1.59f,0,1);
        StandStillObject.InitAll("quest_item");

        var judge = QuestionJudgeManager.Create();
        var checkTarget = GameObject.FindGameObjectsWithTag("check_target");
        var clearTarget = GameObject.FindGameObjectWithTag("clear_target");
        
        // If no object is tagged check_target, the value passed is 0.
        var element = QuestionElement.Create(clearTarget, EventTarget.CollisionType.TRIGGER_ENTER, false, checkTarget.Length);

        element.AddOnHitAction((Collider2D pCollider) =>
            {
                // Only check_target colliders are consumed; any other collider entering the clear
                // target is left untouched.
                if (!pCollider.gameObject.tag.Equals("check_target")) return;
                pCollider.gameObject.GetComponent<Collider2D>().enabled = false;
                pCollider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                pCollider.gameObject.GetRigidbody().isKinematic = true;
            });

        judge.AddElement(element);

        // The delegate loops over the array found in Start, so objects tagged check_target after
        // Start are not restored.
        RegisterResetDelegate(() =>
            {
                foreach (var ch in checkTarget)
                {
                    ch.GetComponent<Collider2D>().enabled = true;
                    ch.GetComponent<SpriteRenderer>().enabled = true;
                    ch.GetRigidbody().isKinematic = false;
                }
            });
    }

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
