/*
 * Clears by rotation alone. The check_target element has its collider events removed and, on every
 * update, sets IsClear to the result of CheckRotation against the limits 180 and 5.
 */
using UnityEngine;

public class Question715 : QuestionBase 
{
    private const string COLLISION = "Question715_Collision";


    //Called by Unity when program starts.
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        manager.SetClearCount(true);
        QuestionElement _element = QuestionElement.Create(GameObject.FindGameObjectWithTag("check_target"));
        _element.AllDeleteColliderEvents();
        _element.SetClearRotationLimit(180.00f, 5.00f);

        //setting clear rule.
        _element.AddOnUpdateDelegate(pFrame =>
        {
            // Assigned on every update, so the element counts as clear only while CheckRotation
            // returns true.
            _element.IsClear = _element.CheckRotation();
        });
        manager.AddElement(_element);
    }

    //Use this for update.
    //Leave empty mean use BaseClass's Update().
    protected override void Update () 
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
