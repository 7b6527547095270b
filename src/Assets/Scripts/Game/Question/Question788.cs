/*
 * Finds an Animator in the scene at start and fires its "Reset" trigger whenever the question is
 * reset; this class never sets m_GameClear itself.
 */
using UnityEngine;
using System;

public class Question788 : QuestionBase {
    private const string COLLISION = "Question788_Collision";

    protected override void Start () {
		base.Start();
		Animator _anim = UnityEngine.Object.FindObjectOfType<Animator>();
        RegisterResetDelegate(() => {
			_anim.SetTrigger("Reset");
		});
    }

	protected override void Update() {
		base.Update();
	}

	public override bool CheckClear() {
		return m_GameClear;
	}

	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
