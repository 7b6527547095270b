using UnityEngine;

public class Question1047 : QuestionBase {
	private const string COLLISION = "Question1047_Collision";

	public Question1047() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionElement[] allElements = FindObjectsOfType<QuestionElement>();
        foreach (QuestionElement element in allElements)
        {
            Rigidbody2D body = element.gameObject.GetRigidbody();
            if (body == null)
            {
                continue;
            }
            SpringJoint2D spring = body.gameObject.GetComponent<SpringJoint2D>();
            element.AddOnClearAction((obj) =>
            {
                spring.enabled = false; // 支点部分のばね効果をオフ
            });

            this.RegisterResetDelegate(() =>
            {
                spring.enabled = true; // 支点部分のばね効果をオン
            });
        }

	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// Problem's clear check
	/// </summary>
	/// <returns><c>true</c>, if clear was checked, <c>false</c> otherwise.</returns>
	public override bool CheckClear() {
		return m_GameClear;
	}

	/// <summary>
	/// Resets the question.
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
