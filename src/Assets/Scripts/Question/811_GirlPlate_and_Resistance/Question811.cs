/*
 * Builds one QuestionElement on this question's own GameObject, calls AllDeleteColliderEvents on
 * it and adds it to the QuestionJudgeManager on the same object. A reset delegate sets that
 * element's IsClear back to false.
 */
using UnityEngine;

public class Question811 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question811_Collision";
    public QuestionElement m_element = null;
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = GetComponent<QuestionJudgeManager>();
        m_element = QuestionElement.Create(gameObject);
        m_element.AllDeleteColliderEvents();
        judgeManager.AddElement(m_element);

        // IsClear is reset here so each retry starts with the element not cleared.
        RegisterResetDelegate(()=>{
            m_element.IsClear = false;
        });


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
