/*
 * Registers two clear conditions with a counting judge manager: check_target objects reaching the
 * clear_target, and the quest_item touching an object tagged field_bottom.
 */
using ExtendUtility;
using UnityEngine;

public class Question401 : QuestionBase
{
    const string COLLISION = "Question401_Collision";

    public Question401()
    {
    }

    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject[] targets = GameObject.FindGameObjectsWithTag("check_target");
        GameObject clearTarget = GameObject.FindGameObjectWithTag("clear_target");

        // Clear counting is turned on before either element is added.
        _manager.SetClearCount(true);
        QuestionElement _collider = clearTarget.AddComponent<QuestionElement>();
        // The element receives targets.Length, so the value follows how many check_target objects
        // the scene holds when Start runs.
        _collider.Init(EventTarget.CollisionType.TRIGGER_ENTER, true, targets.Length);
        _collider.SetCompareAttribute(QuestionElement.CompareType.TAG, clearTarget.tag, "check_target");
        _manager.AddElement(_collider);

        GameObject questItem = GameObject.FindGameObjectWithTag("quest_item");
        // Only the first quest_item returned by FindGameObjectWithTag gets this element.
        QuestionElement _trashElement = questItem.AddComponent<QuestionElement>();
        _trashElement.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
        _trashElement.SetCompareAttribute(QuestionElement.CompareType.TAG, questItem.tag, "field_bottom");
        _manager.AddElement(_trashElement);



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
