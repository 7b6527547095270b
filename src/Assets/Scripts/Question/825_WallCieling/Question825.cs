/*
 * Runs a hinged cross and three check balls. When something hits WhiteBall and that something's
 * first child is ClearBall_0, the ball is released while it is still held kinematic. Each
 * CheckBall's sprite hides when its element clears. The reset delegate stops and re-levels the
 * cross, holds ClearBall_0 kinematic again, and shows and un-clears every check ball.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question825 : QuestionBase {

    // Use this for initialization
    const string COLLISION = "Question825_Collision";

    List<CheckBallInfo> m_CheckBallInfoList = new List<CheckBallInfo>();
    
    /// <summary>
    /// A zero vector, used both as the cross's reset velocity and, through Quaternion.Euler, as its
    /// zero rotation.
    /// </summary>
    Vector2 m_ResetVelocity = new Vector2(0,0);

    protected override void Start () {
        base.Start();
        Rigidbody2D cross = GameObject.Find("Cross").GetComponent<Rigidbody2D>();
        HingeJoint2D hinge = cross.gameObject.GetComponent<HingeJoint2D>();

        StandStillObject _checkBallStandObj = GameObject.Find("ClearBall_0").GetComponent<StandStillObject>();
        EventTarget et = GameObject.Find("WhiteBall").GetComponent<EventTarget>();
        et.AddOnHitAction((Collision2D collider2D)=>{
            // A hit counts only if the hitting object's first child is named ClearBall_0, and only
            // while that ball's StandStillObject is still kinematic.
            if(collider2D.transform.GetChild(0).gameObject.name == "ClearBall_0" && _checkBallStandObj.IsKinematic)
            {
                _checkBallStandObj.ReleaseRigidbody();
            }
        });

        for(int i = 0; i < 3; i++)
        {
            CheckBallInfo element = new CheckBallInfo(GameObject.Find("CheckBall_"+i));
            m_CheckBallInfoList.Add(element);
        }

        RegisterResetDelegate(()=>{
            cross.velocity = m_ResetVelocity;
            // JointMotor2D is a struct, so the motor is copied, changed and assigned back; setting
            // hinge.motor.motorSpeed directly would not compile.
            JointMotor2D motor = hinge.motor;
            motor.motorSpeed = 0.0f;
            hinge.motor = motor;
            hinge.transform.rotation = Quaternion.Euler(m_ResetVelocity);
            hinge.useMotor = false;
            cross.Sleep();

            // Holding ClearBall_0 kinematic again lets the next WhiteBall hit release it on the
            // next attempt.
            _checkBallStandObj.IsKinematic = true;
            m_CheckBallInfoList.ForEach((x)=>{x.ShowBall(true); x.ResetClear();});
        });
    }
	
	// Update is called once per frame
	protected override void Update () {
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
    /// <summary>
    /// Pairs a check ball's QuestionElement with its SpriteRenderer. The sprite is hidden when the
    /// element clears and shown again by the reset delegate.
    /// </summary>
    private class CheckBallInfo
    {
        SpriteRenderer sprite;
        QuestionElement element;
        public CheckBallInfo(GameObject obj)
        {
            element = obj.GetComponent<QuestionElement>();
            sprite  = obj.GetComponent<SpriteRenderer>();
            element.AddOnClearAction((go)=>{
                sprite.enabled = false;
            });
        }

        public void ShowBall(bool flag)
        {
            sprite.enabled = flag;
        }

        public void ResetClear()
        {
            element.IsClear = false;

        }
    }
}
