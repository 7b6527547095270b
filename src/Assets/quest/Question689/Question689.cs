/*
 * Judges the question by a trigger-enter element on the rectangle object. Its count is the number
 * of quest_item-tagged objects present at Start, and it matches those objects against the
 * rectangle's own tag.
 */
using UnityEngine;

public class Question689 : QuestionBase {

	const string COLLISION = "Question689_Collision";

	protected override void Start()
	{
		base.Start ();

		GameObject _check = GameObject.Find ("rectangle");
        
        var _manager = QuestionJudgeManager.Create();

        var _obj = GameObject.FindGameObjectsWithTag("quest_item");
        // The count is taken once at Start, so three quest_item objects give a count of 3, and
        // items created later are not included.
        int _num = _obj.Length;
        var _element = QuestionElement.Create(_check, EventTarget.CollisionType.TRIGGER_ENTER, true,_num);
        // Using _check.tag keeps the comparison correct even if the rectangle's tag changes in the
        // scene.
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, _check.tag, "quest_item");
        _manager.AddElement(_element);
    }

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}

}
