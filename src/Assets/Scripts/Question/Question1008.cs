/*
 * Holds the moai still until a drawn shape touches the cart or the moai, then lets it fall under
 * physics. ObjectsCondition freezes the QUEST_ROOT_moai rigidbody as kinematic when it is built.
 * TouchDrawSphereEvent hooks both parts' EventTargets so that a hit from a draw_root object calls
 * MoveStart. Two judged elements follow: the cart collider, compared by tag with field_left on
 * trigger enter, and the check stand, compared by name with BlockBottom on trigger exit. A clear
 * tints the left wall magenta; reset refreezes the moai and whitens the wall.
 */
using System.Collections.Generic;
using UnityEngine;

public class Question1008 : QuestionBase
{
    private const string COLLISION = "Question1008_Collision";
    private static System.Action<GameObject> dlg2;
    private static System.Action<GameObject> dlg3;
    protected override void Start()
    {
        base.Start();
        var manager = QuestionJudgeManager.Create();
        var _leftWallSRender = GameObject.FindGameObjectWithTag("field_left").GetComponent<SpriteRenderer>();

        List<EventTarget> _ETargetList = new List<EventTarget>();
        // Both parts must already carry an EventTarget component, because it is fetched here, not
        // added.
        _ETargetList.Add(GameObject.Find("parts_cart").GetComponent<EventTarget>());
        _ETargetList.Add(GameObject.Find("parts_moai").GetComponent<EventTarget>());

        var _cartCondition = new ObjectsCondition(new string[] { "QUEST_ROOT_moai" });
        var _touchDrawSphere = new TouchDrawSphereEvent(_ETargetList.ToArray(), _cartCondition);
        _touchDrawSphere.AddMoveEvent();

		var cart = GameObject.Find("cartCollider0");
		
		QuestionElement cartElement = QuestionElement.Create(cart, EventTarget.CollisionType.TRIGGER_ENTER, true);
		cartElement.SetCompareAttribute(
			QuestionElement.CompareType.TAG,
			cart.tag,
			"field_left");

		cartElement.AddOnClearAction((delegate (GameObject pObject) { }));

		var collider_checkStand = GameObject.Find("collider_checkStand");
		QuestionElement checkStandElement = 
			QuestionElement.Create(collider_checkStand,
				EventTarget.CollisionType.TRIGGER_EXIT, true);

		// Watches for BlockBottom leaving the stand's trigger. The element is given a default
		// clear state of true before any exit is seen.
		checkStandElement.SetCompareAttribute(
			QuestionElement.CompareType.NAME,
			collider_checkStand.name,
			"BlockBottom");
		checkStandElement.SetDafaultClearState(true);

		checkStandElement.AddOnClearAction((delegate (GameObject pObject) { }));
        manager.AddElement(cartElement);
        manager.AddElement(checkStandElement);

        manager.RegisterOnGameClearDelegate(() =>
        {
            _leftWallSRender.color = new Color(1f, 0, 1, 1);
        });

        RegisterResetDelegate(() =>
        {
            // Refreezing makes the moai wait for another draw_root touch after a reset.
            _cartCondition.Freeze();
            _leftWallSRender.color = Color.white;
        });

    }

    private class TouchDrawSphereEvent
    {
        private EventTarget[] m_targets;
        private ObjectsCondition m_Condition;
        public TouchDrawSphereEvent(EventTarget[] targets, ObjectsCondition condition)
        {
            m_targets = targets;
            m_Condition = condition;
        }

        public void AddMoveEvent()
        {
            for (int i = 0; i < m_targets.Length; i++)
            {
                m_targets[i].AddOnHitAction((Collision2D col2d) =>
                {
                    // Only contacts with objects tagged draw_root release the bodies; any other
                    // hit is ignored.
                    if (col2d.gameObject.tag != "draw_root") return;
                    m_Condition.MoveStart();
                });
            }
        }
    }

    /// <summary>
    /// Looks up each named object's Rigidbody2D once and freezes them all at construction, so the
    /// bodies start kinematic.
    /// </summary>
    private class ObjectsCondition
    {
        private Rigidbody2D[] m_ObjectsRigidbody2d;

        public ObjectsCondition(string[] name)
        {
            m_ObjectsRigidbody2d = new Rigidbody2D[name.Length];
            for (int i = 0; i < name.Length; i++)
            {
                m_ObjectsRigidbody2d[i] = GameObject.Find(name[i]).GetComponent<Rigidbody2D>();
            }
            Freeze();
        }

        public void Freeze()
        {
            for (int i = 0; i < m_ObjectsRigidbody2d.Length; i++)
            {
                m_ObjectsRigidbody2d[i].isKinematic = true;
            }
        }

        public void MoveStart()
        {
            for (int i = 0; i < m_ObjectsRigidbody2d.Length; i++)
            {
                // The loop stops at the first body that is already dynamic. With the single moai
                // body, every hit after the first does nothing until Freeze runs again.
                if (!m_ObjectsRigidbody2d[i].isKinematic) break;
                m_ObjectsRigidbody2d[i].isKinematic = false;
            }
        }
    }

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
