/*
 * Limits drawing on the shared PhysicsDrawManagerScript. Each frame, drawing is allowed once the
 * question is cleared, and turned off once at least one drawing has been counted. ResetQuestion
 * turns drawing back on.
 */
using UnityEngine;

public class Question827 : QuestionBase {

	// Use this for initialization
    const string COLLISION = "Question827_Collision";
	protected override void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();

        if (CheckClear()){
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
        }else if (SingletonScript<PhysicsDrawManagerScript>.Instance.DrawCnt >= 1){
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = false;
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
        SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
    }
}
