using UnityEngine;

public class Question842 : QuestionBase {

	// Use this for initialization
    const string COLLISION = "Question842_Collision";
	protected override void Start () {
        base.Start();
        StandStillObject[] objs = StandStillObject.InitAll("quest_item");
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
