/*
 * Registers one judge element that watches trigger entries on Collider0, compared by name with
 * Collider1.
 */
using UnityEngine;

public class Question651 : QuestionBase {
	private const string COLLISION = "Question651_Collision";

	
	public Question651() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // With i += 1 in the body, a single pass pairs Collider0 with Collider1. The loop step
        // then takes i to 2, so no second pair is made.
        for(int i=0; i<2; i++) {
            GameObject objLeft = GameObject.Find("Collider" + i);
            i += 1;
            GameObject objRight = GameObject.Find("Collider" + i);


            QuestionElement element = QuestionElement.Create(objLeft,
                EventTarget.CollisionType.TRIGGER_ENTER,
                true
            );
            element.SetCompareAttribute(QuestionElement.CompareType.NAME, objLeft.name, objRight.name);
            
            _manager.AddElement(element);


        }
        _manager.SetClearCount(true);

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
