/*
 * Registers four goal triggers, Goal_0 to Goal_3, on a newly created judge manager. Each goal
 * compares by name against the Ball object. When a goal clears, a matching piece of the field is
 * tinted magenta. Reset sets BlockTop back to white.
 */
using UnityEngine;

public class Question828 : QuestionBase {

    Color m_Pink = new Color(1,0,1);

    // Use this for initialization
    const string COLLISION = "Question828_Collision";
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        GameObject ball = GameObject.Find("Ball");
        for(int i = 0; i < 4;i++)
        {
            GameObject go = GameObject.Find("Goal_"+i);
            QuestionElement goalElement = QuestionElement.Create(go, EventTarget.CollisionType.TRIGGER_ENTER,false);
            goalElement.SetCompareAttribute(QuestionElement.CompareType.NAME, go.name, ball.name);
            goalElement.AddOnClearAction
            ((obj)=> {
                GameObject target = null;
                // The goal's own name picks the target: Goal_0, Goal_1 and Goal_2 map to the left,
                // bottom and right field pieces by tag, and Goal_3 maps to BlockTop by name.
                switch(goalElement.gameObject.name)
                {
                    case "Goal_0": target = GameObject.FindGameObjectWithTag("field_left"); break;
                    case "Goal_1": target = GameObject.FindGameObjectWithTag("field_bottom"); break;
                    case "Goal_2": target = GameObject.FindGameObjectWithTag("field_right"); break;
                    case "Goal_3": target = GameObject.Find("BlockTop"); break;
                }
                // The loop creates only Goal_0 to Goal_3, so every goal built here matches a case
                // above.
                target.SetColor(m_Pink);
            });
            // Only BlockTop is set back to white on reset; the tagged field pieces keep their
            // color here.
            RegisterResetDelegate(()=>{GameObject.Find("BlockTop").SetColor(Color.white);});
            judgeManager.AddElement(goalElement);
        }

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
