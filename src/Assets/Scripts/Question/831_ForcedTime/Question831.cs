/*
 * Turns BlockBottom's sprite magenta when the scene's QuestionJudgeManager reports game clear,
 * through a delegate registered in Start.
 */
using UnityEngine;

public class Question831 : QuestionBase {

    Color m_Pink = new Color(1,0,1);

    // Use this for initialization
    const string COLLISION = "Question831_Collision";
    protected override void Start () {
        base.Start();
        SpriteRenderer _bottomSprite = GameObject.Find("BlockBottom").GetComponent<SpriteRenderer>();

        // The judge manager is searched for across the scene rather than taken from this object.
        // The sprite is looked up once and captured by the delegate.
        QuestionJudgeManager qjm = FindObjectOfType(typeof(QuestionJudgeManager)) as QuestionJudgeManager;
        qjm.RegisterOnGameClearDelegate(()=>{
            _bottomSprite.color = m_Pink;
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
