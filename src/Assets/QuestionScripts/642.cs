/*
 * Releases two frozen dango bodies when something strikes one of two hit points, and judges the
 * question through an element on LeftDaiTrigger. Start gathers the Dango_freeze0 and Dango_freeze1
 * rigidbodies, registers the judge element, and wires the release hooks through SetMoveDango.
 * StartMoveDango releases the bodies by clearing isKinematic. The reset callback sets isKinematic
 * again, so they are frozen for the next try.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question642 : QuestionBase {
	private const string COLLISION = "Question642_Collision";

    /// <summary>
    /// Filled once in Start before the hooks are wired. StartMoveDango and the reset callback both
    /// walk this list, so it must already hold the bodies when either runs.
    /// </summary>
    private List<Rigidbody2D> m_dangoFreezeR2d = new List<Rigidbody2D>();
	
	public Question642() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        for(int i = 0; i < 2; i++) {
            m_dangoFreezeR2d.Add(GameObject.Find("Dango_freeze" + i).GetComponent<Rigidbody2D>());
        }

        GameObject _daiTriggerObj = GameObject.Find("LeftDaiTrigger");
        // Watches trigger entries on LeftDaiTrigger, compared by tag against check_target, with
        // the extra arguments true and 5.
        QuestionElement _daiTriggerElement = QuestionElement.Create(_daiTriggerObj, EventTarget.CollisionType.TRIGGER_ENTER, true, 5);
        _daiTriggerElement.SetCompareAttribute(QuestionElement.CompareType.TAG, _daiTriggerObj.tag, "check_target");
        _manager.AddElement(_daiTriggerElement);
        _manager.SetClearCount(true);

        SetMoveDango();

        RegisterResetDelegate(() => {
            m_dangoFreezeR2d.ForEach(x => {
                x.GetComponent<Rigidbody2D>().isKinematic = true;
            });
        });
	}

    private void SetMoveDango() {
        GameObject[] _moveDangoTargetObjList = new GameObject[2];
        _moveDangoTargetObjList[0] = GameObject.Find("RightDai");
        _moveDangoTargetObjList[1] = GameObject.Find("Dango_hit_area");
        EventTarget eventTarget = _moveDangoTargetObjList[0].AddComponent<EventTarget>();
        // RightDai releases the dango only when the colliding object is tagged draw_root; every
        // collision is logged first, and the rest are ignored.
        eventTarget.AddOnHitAction((Collision2D pCollision) => {
            Debug.Log("tag: " + pCollision.gameObject.tag);
            if(pCollision.gameObject.tag != "draw_root") {
                return;
            }
            StartMoveDango();
        });

        EventTarget triggerTarget = _moveDangoTargetObjList[1].AddComponent<EventTarget>();
        // The hit area releases the dango only for colliders with the Untagged tag.
        triggerTarget.AddOnHitAction((Collider2D pCollider) => {
            if (pCollider.gameObject.tag != "Untagged") {
                return;
            }
            StartMoveDango();
        });
    }

    private void StartMoveDango() {
        m_dangoFreezeR2d.ForEach(x => {
            x.GetComponent<Rigidbody2D>().isKinematic = false;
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
