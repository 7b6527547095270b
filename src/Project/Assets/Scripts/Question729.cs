/*
 * Sets up a puzzle in which a ball is meant to touch every circle tagged clear_target. Start finds
 * the ball, the pin's hinge joint and rigidbody, and the circles, then registers a judge element
 * on the ball that hides each circle it hits. A reset delegate stops the pin and shows all circles
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 問題 729
/// 丸を全部倒す。
/// </summary>
public class Question729 : QuestionBase
{
	// 使用クラス名
	private const string COLLISION = "Question729_Collision";

    private Rigidbody2D m_pinRigidbody2d;
    /// <summary>
    /// Used as Euler angles during reset, so the pin returns to zero rotation.
    /// </summary>
    private Vector2 m_ResetVelocity = new Vector2(0, 0);
    /// <summary>
    /// Same colour as m_CircleShow but with alpha 0, so a hit circle becomes invisible without
    /// being removed.
    /// </summary>
    private Color m_CircleHide = new Color(0.521f, 0.09f, 0.294f, 0.0f);
    private Color m_CircleShow = new Color(0.521f, 0.09f, 0.294f, 1.0f);
    private List<SpriteRenderer> m_Circles = new List<SpriteRenderer>();
    private HingeJoint2D m_HingeJoint2D = new HingeJoint2D();


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Question729() : base()
	{

	}

	// Use this for initialization
	protected override void Start ()
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

        // 当たり判定の取得
        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        GameObject ball = GameObject.Find("Ball");
        m_HingeJoint2D = GameObject.Find("Pin").GetComponent<HingeJoint2D>();
        m_pinRigidbody2d = GameObject.Find("Pin").GetComponent<Rigidbody2D>();
        GameObject[] circles = GameObject.FindGameObjectsWithTag("clear_target");
        // The circle count is passed to the judge element created below.
        int targetLength = circles.Length;
        foreach (GameObject circle in circles)
        {
            m_Circles.Add(circle.GetComponent<SpriteRenderer>());
        }

        {
            QuestionElement q_element = QuestionElement.Create(ball, EventTarget.CollisionType.TRIGGER_ENTER, false, targetLength);
            q_element.SetCompareAttribute(QuestionElement.CompareType.TAG, ball.tag, ("clear_target"));
            // Hidden circles stay in m_Circles, so the reset delegate can restore them.
            q_element.AddOnHitAction(delegate (Collider2D col2d) {
                if (col2d.tag == "clear_target")
                {
                    col2d.gameObject.SetColor(m_CircleHide);
                }
            }
            );
           
            judge.AddElement(q_element);

            RegisterResetDelegate(delegate () {
                // JointMotor2D is a struct, so the edited copy must be assigned back to the joint
                // or the speed change is lost.
                JointMotor2D motor = m_HingeJoint2D.motor;
                motor.motorSpeed = 0;
                m_HingeJoint2D.motor = motor;
                m_HingeJoint2D.transform.rotation = Quaternion.Euler(m_ResetVelocity);
                // Sleep stops the pin's physics simulation until something wakes it.
                m_pinRigidbody2d.Sleep();
                // 全部表示
                m_Circles.ForEach(delegate (SpriteRenderer x) { x.color = m_CircleShow; });
            });
            

        }


    }

    // Update is called once per frame
    protected override void Update ()
	{
		// 継承元のアップデートを呼ぶ
		base.Update ();
	}

	/// <summary>
	/// クリア状態を取得する
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// </summary>
	public override void ResetQuestion()
	{
		// 継承元のリセットを通す
		base.ResetQuestion();

       

    }
}
