/*
 * Sets up the clear check for this question with one trigger-enter element on StandArea, which
 * compares tags with "check_target". It also places the judge text according to the device
 * language and turns on the clear count.
 */
using UnityEngine;

public class Question978 : QuestionBase
{
	
	private const string COLLISION = "Question978_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

		QuestionJudgeManager manager = QuestionJudgeManager.Create();

		// Every language other than "ja_JP" puts the text at x -4.15. Japanese puts it at x -4.54.
		// The y of -2.96 is the same for both.
		if (SystemLanguageManager.GetDeviceLanguage() != "ja_JP") {
			manager.SetTextPosition (new Vector2 (-4.15f, -2.96f));
		} else {
			manager.SetTextPosition (new Vector2 (-4.54f, -2.96f));
		}


		GameObject _parachute = GameObject.Find ("StandArea");
		QuestionElement _element = QuestionElement.Create(_parachute, EventTarget.CollisionType.TRIGGER_ENTER, false);
		_element.SetCompareAttribute (QuestionElement.CompareType.TAG, _parachute.tag, "check_target");
		manager.AddElement (_element);

		manager.SetClearCount (true);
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
