/*
 * Enables count-based clearing and turns every "check_target" object into a trigger-enter element
 * compared by tag with "field_bottom". Each element also registers its own reset action.
 */
using UnityEngine;
using CompareType = QuestionElement.CompareType;

/// <summary>
/// 映像を床に3つ写そう！
/// </summary>
public class Question512 : QuestionBase
{
    private const string COLLISION = "Question512_Collision";


	protected override void Start()
	{
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();

        judgeManager.SetClearCount(true);

        var checkArray = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < checkArray.Length; i++)
        {
            QuestionElement _element = QuestionElement.Create(checkArray[i], EventTarget.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(CompareType.TAG, "check_target", "field_bottom");
            judgeManager.AddElement(_element);
            // _element is declared inside the loop, so each delegate captures its own element.
            // Turning the collider off and on again makes Unity re-check overlaps, so
            // trigger-enter can fire again for objects already touching after a reset.
            RegisterResetDelegate(() =>
            {
                _element.GetComponent<Collider2D>().enabled = false;
                _element.GetComponent<Collider2D>().enabled = true;
            });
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
