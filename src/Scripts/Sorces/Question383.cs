/*
 * Builds a question that clears when the tagged goal starts moving while no quest item does. An
 * update delegate on the goal marks it clear once its rigidbody stops being kinematic. Every item
 * element starts out clear and loses that state once its own rigidbody turns non-kinematic. All
 * the elements are registered with one judge manager, which is set to use a clear count and black
 * text.
 */
using UnityEngine;

public class Question383 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question383_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        MovableStandStillObject.InitAll("quest_item");
        MovableStandStillObject[] _boxs = MovableStandStillObject.InitAll("check_target");

        GameObject.Find("TextArea").transform.position = new Vector2(2.73f, 0);
        SingletonScript<PhysicsDrawManagerScript>.Instance.drawColor = Color.black;

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        _manager.SetTextColor(Color.black);

        GameObject[] items = GameObject.FindGameObjectsWithTag("quest_item");
        GameObject goal = GameObject.FindGameObjectWithTag("check_target");

        QuestionElement _checkElement = QuestionElement.Create(goal);
        // The goal's collider events are removed, so only the update delegate below sets its clear
        // state.
        _checkElement.AllDeleteColliderEvents();
        _checkElement.AddOnUpdateDelegate((pValue) =>
        {
            // This delegate only ever sets the state to true and never clears it back.
            if (!_checkElement.gameObject.GetRigidbody().isKinematic) { _checkElement.IsClear = true; }
        });

        _manager.AddElement(_checkElement);

        foreach (GameObject g in items)
        {
            QuestionElement _element = QuestionElement.Create(g);
            _element.AllDeleteColliderEvents();
            // Items start as cleared, so the question can be won only while every item stays
            // kinematic.
            _element.SetDafaultClearState(true);
            _element.AddOnUpdateDelegate((pValue) =>
            {
                // This delegate only ever sets the state to false, so one move by an item is
                // enough to block the clear.
                if (!_element.gameObject.GetRigidbody().isKinematic) { _element.IsClear = false; }
            });
            _manager.AddElement(_element);
        }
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
