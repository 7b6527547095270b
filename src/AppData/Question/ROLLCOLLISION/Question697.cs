/*
 * Clears when the object tagged quest_item has been broken. Start wraps that object in a
 * QuestionElement with its collider events removed, so only an update delegate polling its
 * BreakObject can clear it. The element is then handed to a newly created QuestionJudgeManager.
 */
using UnityEngine;

public class Question697 : QuestionBase
{
    private const string COLLISION = "Question697_Collision";

	// Use this for initialization
	protected override void Start()
    {
        base.Start();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        GameObject go = GameObject.FindGameObjectWithTag("quest_item");

        BreakObject _b = go.GetComponent<BreakObject>();

        QuestionElement _element = QuestionElement.Create(go);
        _element.AllDeleteColliderEvents();
        _element.AddOnUpdateDelegate(pFrame =>
        {
            // The IsClear test keeps the flag from being reassigned on every update after the
            // break.
            if (_b.IsBreak && !_element.IsClear)
            {
                _element.IsClear = true;
            }
        });

        manager.AddElement(_element);
    }
	
	// Update is called once per frame
	protected override void Update () {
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
