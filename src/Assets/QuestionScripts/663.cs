/*
 * Releases two frozen dango bodies and plays a clear animation before the question is cleared. One
 * judge element pairs Collider0 with Collider1 by name on trigger entry. When the manager reports
 * a clear, the registered delegate holds it back, blocks input, freezes Collider0's body, disables
 * its collider, and animates it to ClearMark over 0.3. The dango are released by an Untagged
 * collider in the Dango_hit_area hit action or by a collision on parts_on_three_sides. The reset
 * callback freezes them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question663 : QuestionBase {
	private const string COLLISION = "Question663_Collision";

    private List<Rigidbody2D> m_dangoFreezeR2d = new List<Rigidbody2D>();

	public Question663() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetTextPosition(new Vector2(0.0f, 0.41f));

        for(int i = 0; i < 2; i++) {
            m_dangoFreezeR2d.Add(GameObject.Find("Dango_freeze" + i).GetComponent<Rigidbody2D>());
        }

        for(int i=0; i<2; i++) {
            GameObject _check = GameObject.Find("Collider" + i);
            // The i += 1 inside the argument pairs Collider0 with Collider1, and the loop step
            // then takes i to 2, so the body runs once.
            GameObject _cTarget = GameObject.Find("Collider" + (i+=1));
            QuestionElement _colliderElement = QuestionElement.Create(_check, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _colliderElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _check.name, _cTarget.name);

            // The manager's own clear is blocked with PreventGameClear. The question is cleared
            // only in the animation's completion callback, after input has been turned back on.
            _manager.RegisterOnGameClearDelegate(() => {
                SetIsReceiveInput(false);
                _manager.PreventGameClear();
                Rigidbody2D r2 = _check.GetRigidbody();
                r2.isKinematic = true;
                _check.GetComponent<Collider2D>().enabled = false;

                AnimationNode _node = r2.gameObject.AddComponent<AnimationNode>();
                _node.AnimatePosition(GameObject.Find("ClearMark").transform.position, 0.3f, () => {
                    SetIsReceiveInput(true);
                    GameClear();
                });
                
            });

            _manager.AddElement(_colliderElement);
        }

        GameObject _dangoHitArea = GameObject.Find("Dango_hit_area");
        QuestionElement _dAreaElement = QuestionElement.Create(_dangoHitArea, EventTarget.CollisionType.TRIGGER_EXIT, true, 1);
        _dAreaElement.SetCompareAttribute(QuestionElement.CompareType.TAG, "option", "item");
        _dAreaElement.SetDafaultClearState(true);
        _dAreaElement.SetAboveRequireCount(true);
        // Only Untagged colliders release the dango; the exit action only logs.
        _dAreaElement.AddOnHitAction((Collider2D pCollider) => {
            Debug.Log("isClear: " + _dAreaElement.IsClear);
            if(pCollider.gameObject.tag != "Untagged") {
                return;
            }
            StartMoveDango();
        }, pColliExit => {
            Debug.Log("tag: " + pColliExit.gameObject.tag);
            Debug.Log("isClear: " + _dAreaElement.IsClear);
        }
        );
        _manager.AddElement(_dAreaElement);

        SetMoveDango();

        RegisterResetDelegate(() => {
            m_dangoFreezeR2d.ForEach(x => {
                x.GetComponent<Rigidbody2D>().isKinematic = true;
            });
        });
    }

    private void SetMoveDango() {
        GameObject[] _moveDangoTargetObjList = new GameObject[2];
        _moveDangoTargetObjList[0] = GameObject.Find("parts_on_three_sides");

        EventTarget eventTarget = _moveDangoTargetObjList[0].AddComponent<EventTarget>();
        eventTarget.AddOnHitAction((Collision2D pCollision) => {
            // Collisions with objects tagged question_root or field_bottom are ignored, and any
            // other collision releases the dango.
            if(pCollision.gameObject.tag == "question_root" || pCollision.gameObject.tag == "field_bottom") {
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
