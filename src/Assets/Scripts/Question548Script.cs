/*
 * Sets up a piece question. The check_target piece gets a trigger-enter QuestionElement that
 * matches clear_target within a rotation limit. On a match, a coroutine waits briefly, then hides
 * the piece and every quest_item wall and turns off their colliders. Start fills the piece, wall
 * and element fields that the clear action and DeleteTetoris later read.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Question548 : QuestionBase
{
    private const string COLLISION = "Question548_Collision";
    private GameObject piece;
    private GameObject[] wall;
    private QuestionElement element;
    
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        piece = GameObject.FindGameObjectWithTag("check_target");
        wall = GameObject.FindGameObjectsWithTag("quest_item");

        element = piece.AddComponent<QuestionElement>();
        element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");
        element.SetClearRotationLimit(0.0f, 3.0f);
        // Turns physics simulation on for the piece's rigidbody.
        piece.GetRigidbody().isKinematic = false;

        // 当たり判定が設置した場合
        element.AddOnClearAction((GameObject pObject) =>
            {
                // 当たり判定を設置したままにしておくとコリジョンが何度も発生するので無効化
                element.IsClear = false;
                // The coroutine is started by its name as a string, so renaming DeleteTetoris
                // without changing this text breaks the call.
                StartCoroutine("DeleteTetoris");
            });
        l_Manager.AddElement(element);
    }

    private IEnumerator DeleteTetoris()
    {
        // クリア表現演出
        yield return new WaitForSeconds(0.25f);

        // Restores the clear flag after the 0.25 second delay. Each wall and then the piece is
        // hidden by disabling the first SpriteRenderer that GetComponentList returns and every
        // Collider2D it returns.
        element.IsClear = true;
        for (int i = 0; i < wall.Length; i++) 
        {
            wall[i].GetComponentList<SpriteRenderer>()[0].enabled = false;
            Collider2D[] _charaCollider = wall[i].GetComponentList<Collider2D>();
            for (int j = 0; j < _charaCollider.Length; j++ )
                _charaCollider[j].enabled = false;
        }
        piece.GetComponentList<SpriteRenderer> ()[0].enabled = false;
        Collider2D[] _charaCollider2 = piece.GetComponentList<Collider2D> ();
        for (int i = 0; i < _charaCollider2.Length; i++)
            _charaCollider2[i].enabled = false;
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
