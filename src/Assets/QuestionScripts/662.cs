/*
 * Judges quest_item objects and rope-held check_target objects. Each quest_item element starts
 * cleared and watches trigger exits, compared by tag against clear_target. Each check_target
 * element has its collider events removed and copies its AnchoredJointLineRenderer's IsCutted into
 * IsClear every update.
 */
using UnityEngine;

public class Question662 : QuestionBase {
	private const string COLLISION = "Question662_Collision";

	public Question662() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetTextPosition(new Vector2(-3.35f, -8.13f));
        GameObject[] _objects = GameObject.FindGameObjectsWithTag("quest_item");
        GameObject[] _checks = GameObject.FindGameObjectsWithTag("check_target");

        foreach (GameObject _object in _objects) {

            QuestionElement _q = QuestionElement.Create(_object, EventTarget.CollisionType.TRIGGER_EXIT, true);
            _q.SetCompareAttribute(QuestionElement.CompareType.TAG, "quest_item", "clear_target");
            _q.SetDafaultClearState(true);
            _manager.AddElement(_q);
        }

        foreach(GameObject _object in _checks) {
            AnchoredJointLineRenderer _line = _object.GetComponent<AnchoredJointLineRenderer>();
            SpringJoint2D _spring = _line.gameObject.GetRigidbody().gameObject.GetComponent<SpringJoint2D>();
            QuestionElement _element = QuestionElement.Create(_object);
            _element.AllDeleteColliderEvents();
            _element.AddOnUpdateDelegate(pValue=>{
                // Overwritten on every update, so the clear state always follows IsCutted rather
                // than latching once set.
                _element.IsClear = _line.IsCutted;
            });
            _manager.AddElement(_element);
        }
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
