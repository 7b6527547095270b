/*
 * Creates one element on this question's object, calls AllDeleteColliderEvents on it and adds it
 * to this object's judge manager. The element is set cleared when the scene's ThroughJudgeElement
 * raises onThroghEvents.
 */
using UnityEngine;

public class Question848 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question848_Collision";
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();
        QuestionElement _element = QuestionElement.Create(gameObject);
        // FindObjectOfType returns the first ThroughJudgeElement found in the scene, so the
        // subscription binds to that one only.
        ThroughJudgeElement throughElement = FindObjectOfType<ThroughJudgeElement>();
        _element.AllDeleteColliderEvents();
        throughElement.onThroghEvents += ()=>{ _element.IsClear = true;};

        judgeManager.AddElement(_element);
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
