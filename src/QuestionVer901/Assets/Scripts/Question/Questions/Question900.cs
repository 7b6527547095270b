/*
 * Builds its clear judgement through a QuestionJudgeManager instead of a collision script. It
 * creates one QuestionElement on the Goal0 object using trigger-enter collisions, passes in the
 * number of check_target objects present at start, and sets a tag comparison against check_target.
 * It then registers that element with the manager.
 */
using UnityEngine;

public class Question900 : QuestionBase
{
    private const string COLLISION = "Question900_Collision";
    private Color m_Pink = new Color(1f,0f,1f);

    public Question900()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
       
        // QuestionJudgeManagerのインスタンス化
        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();

        //オブジェクトとタグを指定して設定
        GameObject obj = GameObject.Find("Goal0");
        GameObject target = GameObject.Find("parts_10-20_cap");
        // The count is taken once at start, so only check_target objects active then are counted.
        int targetCount = GameObject.FindGameObjectsWithTag("check_target").Length;
        QuestionElement element = QuestionElement.Create(obj,EventTarget.CollisionType.TRIGGER_ENTER,true, targetCount);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, obj.tag, "check_target");

        // 判定条件としてmanagerに登録
        judgeManager.AddElement(element);
    }
	
	// Update is called once per frame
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
