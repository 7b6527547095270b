/*
 * Judges twelve Maru objects and a bottom trigger. Each Maru element watches collision entries,
 * compared by name with the field_bottom object. The BottomCollider element starts cleared and
 * watches for an object named Sphere(Clone) entering it. That hit also tints the field_bottom
 * sprite with m_Color, and the reset callback turns it white again.
 */
using UnityEngine;

public class Question644 : QuestionBase {
	private const string COLLISION = "Question644_Collision";

    private QuestionJudgeManager m_manager;
    /// <summary>
    /// Looked up in Start before CheckBottomHitDrawObject runs. That method's hit action and reset
    /// callback both read this field, so the lookup must come first.
    /// </summary>
    private GameObject m_botttom;

	public Question644() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        m_manager = QuestionJudgeManager.Create();
        // StandStillObject(静止しているオブジェクトが対象)
        
        StandStillObject[] _objList = StandStillObject.InitAll("check_target");
        m_botttom = GameObject.FindGameObjectWithTag("field_bottom");
        for(int i = 0; i < 12; i++) {
            GameObject _obj = GameObject.Find("Maru" + i);
            QuestionElement _element = QuestionElement.Create(_obj,
                EventTarget.CollisionType.COLLISION_ENTER,
                true
           );
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, _obj.name, m_botttom.name);
            m_manager.AddElement(_element);
        }

        CheckBottomHitDrawObject();

        m_manager.SetClearCount(true);
    }

    // 底にたどり着いた".Sphere(Clone)"を確認する
    private void CheckBottomHitDrawObject() {
        GameObject _target = GameObject.Find("BottomCollider");
        QuestionElement _targetElement = QuestionElement.Create(_target, EventTarget.CollisionType.TRIGGER_ENTER, false);
        _targetElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _target.name, "Sphere(Clone)");
        _targetElement.SetDafaultClearState(true);
        _targetElement.AddOnHitAction((Collider2D cd2d) => {
            // Unity names instantiated copies with a "(Clone)" suffix, so this exact-name match
            // only catches spawned copies of an object named Sphere.
            if(cd2d.gameObject.name == "Sphere(Clone)") {
                m_botttom.GetComponent<SpriteRenderer>().color = m_Color;
            }
        });
        
        m_manager.AddElement(_targetElement);

        RegisterResetDelegate(() => {
            m_botttom.GetComponent<SpriteRenderer>().color = Color.white;
        });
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
