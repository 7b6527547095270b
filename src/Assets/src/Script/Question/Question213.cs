/*
 * Defers start, update and reset to the base question and reports the inherited clear flag.
 */
using UnityEngine;

public class Question213 : QuestionBase {

	protected override void Start()
    {
        base.Start();
    }

    protected override void Update() {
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
