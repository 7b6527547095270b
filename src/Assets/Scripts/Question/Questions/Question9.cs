/*
 * Attaches the collision component named by COLLISION to the check_area object and keeps it typed
 * as Question9_Collision so a reset can reach it. Clearing is reported from m_GameClear.
 */
using UnityEngine;

public class Question9 : QuestionBase {

    private const string COLLISION = "Question9_Collision";
    private Question9_Collision m_QuestionScript;

    public Question9() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        // 判定エリアのColliderを取得して処理を加える
        GameObject check = GameObject.FindGameObjectWithTag( "check_area" );
        m_QuestionScript = (Question9_Collision)check.AddComponent( System.Type.GetType( COLLISION ) );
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
        // The collision component's state is cleared after the base reset, so both start the next
        // try fresh.
        m_QuestionScript.Reset();
    }
}
