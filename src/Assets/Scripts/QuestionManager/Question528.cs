/*
 * Registers a trigger-enter collision clear check. Once the judge manager signals a game clear, it
 * activates the child named koumei_dot_denkyu under the object tagged quest_main.
 */
using UnityEngine;

public class Question528 : QuestionBase {

	private const string COLLISION = "Question528_Collision";

	public Question528( ) {

	}

	protected override void Start( ) {
        base.Start();

        QuestionJudgeManager judgeMnager = QuestionJudgeManager.Create();
        // The root is looked up once here and captured by the clear delegate; if the child is
        // absent when the delegate runs, FindChild returns null and the delegate throws.
        GameObject _root = GameObject.FindGameObjectWithTag("quest_main");
        judgeMnager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
        judgeMnager.RegisterOnGameClearDelegate(()=>{
            _root.transform.FindChild("koumei_dot_denkyu").gameObject.SetActive(true);
        });
	}

	protected override void Update( ) {
		base.Update ();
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
