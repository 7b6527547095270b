/*
 * Holds back a question's game clear until the scene has been changed. Start registers a delegate
 * with the QuestionJudgeManager on the same object. When that delegate fires, the coroutine turns
 * off input and holds the clear back, waits 0.2 seconds and hides the object named ObjectRoot. It
 * then turns input back on and reports the clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Question1140 : QuestionBase
{
    private const string COLLISION = "Question1140_Collision";

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
        _manager.RegisterOnGameClearDelegate(() => {
            StartCoroutine(CrearAction(_manager));
        });
    }

    private IEnumerator CrearAction(QuestionJudgeManager manager)
    {
        SetIsReceiveInput(false);
        // The clear is held back here and only reported by the GameClear call at the end, after
        // ObjectRoot has been hidden.
        manager.PreventGameClear();
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("ObjectRoot").SetActive(false);
        SetIsReceiveInput(true);
        manager.GameClear();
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
