/*
 * Sets up two goal triggers, Goal_0 and Goal_1, as QuestionElements on a newly created judge
 * manager. Each goal compares by name against the parts_stick_long object. When the stick enters a
 * goal, the field piece on that side is tinted magenta. Start also passes the stick's tag to
 * StandStillObject.InitAll.
 */
using UnityEngine;

public class Question817 : QuestionBase {

    /// <summary>
    /// Full red and blue with no green gives magenta, the tint both goal callbacks apply.
    /// </summary>
    Color m_PinkColor = new Color(1.0f,0,1);
    // Use this for initialization
    const string COLLISION = "Question817_Collision";
    protected override void Start () {
        base.Start();

        GameObject _stick = GameObject.Find("parts_stick_long");
        // InitAll receives the stick's tag rather than the stick object, and its returned array is
        // not kept.
        StandStillObject[] objs = StandStillObject.InitAll(_stick.tag);

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        for(int i = 0; i < 2; i++)
        {
            GameObject go = GameObject.Find("Goal_"+i);
            QuestionElement goalElement = QuestionElement.Create(go,EventTarget.CollisionType.TRIGGER_ENTER,false);
            goalElement.SetCompareAttribute(QuestionElement.CompareType.NAME,go.name,_stick.name);
            // Both the goal's name and the hitting object's name are checked. Goal_0 tints
            // field_left and Goal_1 tints field_right, but only when the collider's name equals
            // the stick's name.
            goalElement.AddOnHitAction((Collider2D col2d)=>{
                GameObject _sideBar;
                if(goalElement.gameObject.name == "Goal_0" && col2d.gameObject.name == _stick.name)
                {
                    _sideBar = GameObject.FindGameObjectWithTag("field_left");
                    _sideBar.SetColor(m_PinkColor);
                }
                else if(goalElement.gameObject.name == "Goal_1" && col2d.gameObject.name == _stick.name)
                {
                    _sideBar = GameObject.FindGameObjectWithTag("field_right");
                    _sideBar.SetColor(m_PinkColor);
                }
                
            });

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
