/*
 * Switches the gravity manager to zero gravity and then runs the shared question setup; no judge
 * elements are created here.
 */
using UnityEngine;

public class Question652 : QuestionBase {
	private const string COLLISION = "Question652_Collision";

	public Question652() {
	}
	
	// Use this for initialization
	protected override void Start () {
        // Runs before base.Start(), so the gravity mode has already changed when the base setup
        // runs.
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        
        base.Start();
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

}
