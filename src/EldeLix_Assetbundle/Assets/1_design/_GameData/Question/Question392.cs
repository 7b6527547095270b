/*
 * Breaks the quest_item jelly the first time it collides with the check_target. From then on, the
 * check_target passes through every quest_item because collisions between their collider pairs are
 * ignored. A shared _isBreak flag limits this to once per attempt, and the reset delegate restores
 * both the collisions and the flag.
 */
using System;
using UnityEngine;
using TalneLinCore;

public class Question392 : QuestionBase
{
    const string COLLISION = "Question392_Collision";

    public Question392()
    {
    }

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager collisionManager = QuestionJudgeManager.Create();
        bool _isBreak = false;
        collisionManager.SetCollisionToField("field_left");

        GameObject questItem = GameObject.FindGameObjectWithTag("quest_item");
        QuestionElement _mafiaElement = questItem.AddComponent<QuestionElement>();
        _mafiaElement.Init(EventTarget.CollisionType.COLLISION_ENTER,false);
        _mafiaElement.AllDeleteColliderEvents();
        _mafiaElement.AddOnHitAction((Collision2D pCollision) =>
        {
            // _isBreak stops later collisions from breaking the jelly again within the same
            // attempt.
            if (pCollision.collider.gameObject.tag.Equals("check_target") && !_isBreak)
            {
                SetMafiaCollision(true);
                _isBreak = true;
                _mafiaElement.GetComponent<JellySpriteExtension>().BreakJelly();
            }
        });

        RegisterResetDelegate(() =>
        {
            SetMafiaCollision(false);
            _isBreak = false;

        });

    }

    void SetMafiaCollision(bool pIsIgnore)
    {
        // Uses the first check_target found and every quest_item; pIsIgnore true turns off
        // collisions between them, and false turns them back on.
        Collider2D mafiaCollider = GameObject.FindGameObjectWithTag("check_target").GetComponent<Collider2D>();
        GameObject[] colliders = GameObject.FindGameObjectsWithTag("quest_item");
        foreach (GameObject item in colliders)
        {
            Collider2D _collier = item.GetComponent<Collider2D>();
            Physics2D.IgnoreCollision(mafiaCollider, _collier,pIsIgnore);
        }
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
