/*
 * Judges one collider, Collider_0, by its rotation. The loop runs once because max is 1, the
 * element's rotation limit is set to 0 and 7, and the manager is switched on with
 * SetClearCount(true).
 */
using UnityEngine;

public class Question585 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question585_Collision";
	//===================================================

	public Question585() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();


		QuestionJudgeManager _manager = QuestionJudgeManager.Create();	
		for (int i = 0,max=1; i < max; i++) {
			GameObject _go = GameObject.Find("Collider_" + i);
			QuestionElement _element = QuestionElement.Create (_go, EventTarget.CollisionType.TRIGGER_ENTER, true);
			_element.SetClearRotationLimit (0f, 7f); 
			// This runs on every element update, so the clear state follows the current rotation
			// and can fall back to false if the rotation leaves the limit.
			_element.AddOnUpdateDelegate((int pValue)=>{
				_element.IsClear = _element.CheckRotation();
			});
			_manager.AddElement (_element);
		}

		_manager.SetClearCount(true);

	}

	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
	}

	/// <summary>
	/// クリア判定をここで記述
	/// </summary>
	/// <returns>もし、クリアならばtrue</returns>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// クエスチョンリセット
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
