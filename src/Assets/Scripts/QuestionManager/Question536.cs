/*
 * Judges seven named body parts by rotation, plus one trigger-exit check. Each part starts clear,
 * has its collider events removed, and gets a rotation limit from the angle at the same index,
 * with 40 as the second argument. The check_target element starts clear and is judged on exit
 * against field_bottom.
 */
using UnityEngine;

public class Question536 : QuestionBase {

	private const string COLLISION = "Question536_Collision";

	public Question536( ) {

	}

	protected override void Start( ) {
		base.Start();
        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        judgeManager.SetClearCount(true);
        // GameObject.Find returns null for any of these names that is not present in the scene.
        GameObject[] _targets = new GameObject[]{
            GameObject.Find("Atama"),
            GameObject.Find("Mune"),
            GameObject.Find("Hara"),
            GameObject.Find("Kosi"),
            GameObject.Find("Hutomomo"),
            GameObject.Find("Sune"),
            GameObject.Find("Asi"),
        };

        // _angles is read by the same index as _targets, so both arrays must keep the same length
        // and order; a part added without an angle throws IndexOutOfRangeException.
        float[] _angles = new float[]{350f, 0f, 0f, 355f, 0f, 0f, 0f};
        for(int i = 0; i  < _targets.Length; i++ )
        {
            QuestionElement _element = QuestionElement.Create(_targets[i]);
            _element.AllDeleteColliderEvents();
            _element.SetDafaultClearState(true);
            _element.SetClearRotationLimit(_angles[i], 40f);
            judgeManager.AddElement(_element);
        }

        QuestionElement _check = QuestionElement.Create(GameObject.FindGameObjectWithTag("check_target"), EventTarget.CollisionType.TRIGGER_EXIT, true);
            _check.SetDafaultClearState(true);
            _check.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
            judgeManager.AddElement(_check);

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
