/*
 * Runs this question with Unity's physics step set to 0.01 seconds, saving the previous step in
 * Start and restoring it in OnDisable.
 */
using UnityEngine;

public class Question660 : QuestionBase {

    private const string COLLISION = "Question660_Collision";

    private float mTimeLog;

    public Question660() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        // Time.fixedDeltaTime is global, so the old value must be kept for OnDisable to put back.
        mTimeLog = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 0.01f;

    }


    // Update is called once per frame
    protected override void Update () {
		base.Update();
		
		
	}
	
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}


    void OnDisable() {
        Time.fixedDeltaTime = mTimeLog;
    }
}
