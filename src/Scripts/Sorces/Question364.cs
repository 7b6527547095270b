/*
 * Runs a question whose trigger-enter clear is delayed rather than immediate. The clear action
 * withdraws the clear at once. A coroutine then restores it a quarter second later and hides and
 * disables the tagged piece and wall, so the two stop interacting.
 */
using UnityEngine;
using System.Collections;

public class Question364 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question364_Collision";

    GameObject piece;
    GameObject wall;
    QuestionElement element;

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        piece = GameObject.FindGameObjectWithTag("check_target");
        wall = GameObject.FindGameObjectWithTag("quest_item");

        element = _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);

        // Making the piece non-kinematic lets the physics engine move it.
        piece.GetRigidbody().isKinematic = false;

        element.AddOnClearAction( (_object)=>{
            // Setting IsClear back to false holds the clear until DeleteTetoris sets it again
            // after its wait.
            element.IsClear = false;
            // The coroutine is started by its string name, so renaming DeleteTetoris would break
            // this call without a compile error.
            StartCoroutine("DeleteTetoris");
        });
    }

    IEnumerator DeleteTetoris()
    {
        yield return new WaitForSeconds(0.25f);
        
        element.IsClear = true;

        // Only the first SpriteRenderer of each object is hidden, but every Collider2D on both is
        // disabled below.
        wall.GetComponentList<SpriteRenderer>()[0].enabled = false;
        piece.GetComponentList<SpriteRenderer>()[0].enabled = false;

        Collider2D[] c_1 = wall.GetComponentList<Collider2D>();
        Collider2D[] c_2 = piece.GetComponentList<Collider2D>();

        foreach (Collider2D c_index in c_1) { c_index.enabled = false; }
        foreach (Collider2D c_index in c_2) { c_index.enabled = false; }
	}

    /// <summary>
    /// Update 함수는 매프레임 호출되어 업데이트 합니다.
    /// </summary>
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
