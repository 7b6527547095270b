/*
 * Takes each check_target that enters the clear_target trigger out of play, and brings them all
 * back on reset. Start freezes the quest_item objects, builds one QuestionElement on clear_target,
 * hands it to the QuestionJudgeManager, and registers a reset delegate over the same array of
 * objects.
 */
using UnityEngine;

public class Question361 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question361_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

		GameObject.Find("TextArea").transform.position = new Vector3(1.59f, 0f, 1f); 

		StandStillObject.InitAll("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // The reset delegate keeps this array, so only objects found here are restored, and its
        // length goes to the element.
        GameObject[] tag_check = GameObject.FindGameObjectsWithTag("check_target");
        GameObject tag_clear = GameObject.FindGameObjectWithTag("clear_target");

        QuestionElement _element = QuestionElement.Create(tag_clear, EventTarget.CollisionType.TRIGGER_ENTER, false,tag_check.Length);
		_element.AddOnHitAction ((Collider2D pCollider) => {
			// A collider with any other tag passes through the trigger unchanged.
			if(!pCollider.gameObject.tag.Equals("check_target")){ return;}
			
			pCollider.gameObject.GetComponent<Collider2D>().enabled = false;
			pCollider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			
			// A kinematic body is not moved by physics, so the hidden object stays put until
			// reset.
			pCollider.gameObject.GetRigidbody().isKinematic = true;
		});

        _manager.AddElement(_element);

        RegisterResetDelegate(()=>{
            foreach (GameObject g in tag_check){
                g.GetComponent<Collider2D>().enabled = true;
                g.GetComponent<SpriteRenderer>().enabled = true;
                g.GetRigidbody().isKinematic = false;
            }
        });

    }

    /// <summary>
    /// Update 함수는 매프레임 호출되어 업데이트 합니다.
    /// </summary>
    protected override void Update()
    {
        base.Update();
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
