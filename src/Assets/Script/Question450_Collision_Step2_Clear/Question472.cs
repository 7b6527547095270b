/*
 * Turns quest items and check targets into StandStillObjects and gives each one a collision-enter
 * element against untagged objects; check-target elements start clear. Every element then gets a
 * delayed hide. On clear, it stores an action that disables its SpriteRenderer and Collider2D and
 * starts a countdown of 2, and the update delegate runs that action when the countdown reaches 0.
 * Reset handlers turn the renderer and collider back on and cancel any pending countdown.
 */
using System;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question472 : QuestionBase
{
	/// <summary>
	/// 指定。しかものをことなる
	/// 
	/// ステップ０とステップ１が同じ感じ
	/// ステップ０がタグでの指定になり	\
	/// ステップ１がチェック判定の指定に変更
	/// </summary>
	private const string COLLISION = "Question472_Collision";

	public Question472() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		StandStillObject[] contents = StandStillObject.InitAll(TagManager.QUEST_ITEM);
		StandStillObject[] targets  = StandStillObject.InitAll(TagManager.CHECK_TARGET);

		// Sized to hold both groups exactly. j carries on across both loops, so quest items fill
		// the first slots and check targets the rest.
		QuestionElement[] elements = new QuestionElement[contents.Length + targets.Length];
		int j = 0;
		for (int i = 0, size = contents.Length; i < size; i++)
		{
			GameObject part = contents[i].gameObject;
			QuestionElement element = QuestionElement.Create(part, EventTarget.CollisionType.COLLISION_ENTER, false);
			element.SetCompareAttribute(QuestionElement.CompareType.TAG , TagManager.QUEST_ITEM, TagManager.UNTAGGED);
			manager.AddElement(element);
			elements[j] = element;
			j++;
		}

		for (int i = 0, size = targets.Length; i < size; i++)
		{
			GameObject part = targets[i].gameObject;
			QuestionElement element = QuestionElement.Create(part, EventTarget.CollisionType.COLLISION_ENTER, false);
			element.SetDafaultClearState(true);
			element.SetCompareAttribute(QuestionElement.CompareType.TAG , TagManager.CHECK_TARGET, TagManager.UNTAGGED);
			manager.AddElement(element);
			elements[j] = element;
			j++;
		}
		#endregion
		// _element, _counter and _action are declared inside the loop, so each element's closures
		// have their own copies.
		for (int i = 0, size = elements.Length; i < size; i++)
		{
			QuestionElement _element = elements[i];
			// -1 means no countdown is pending, and the update delegate does nothing.
			int _counter = -1;
			Action _action = () => {};
			_element.AddOnClearAction((GameObject pObject) => {
				_action = () => {
					_element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
					_element.gameObject.GetComponent<Collider2D>().enabled = false;
					Debug.Log(_element.gameObject.GetComponent<QuestionElement>());
				};
				// Starting from 2, the first update lowers the counter to 1 and the second to 0.
				// The third update runs the action and lowers the counter to -1, which stops it,
				// so the hide happens on the third update after clearing.
				_counter = 2;
			});
			_element.AddOnResetAction((int pValue) => {
				_element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
				_element.gameObject.GetComponent<Collider2D>().enabled = true;
			});
			_element.AddOnUpdateDelegate((int n) => {
				if (_counter != -1) {
					if (_counter == 0) {
						_action();
					}
					_counter--;
				}
			});
			// Together with the earlier reset action, this undoes a clear: the first restores
			// visibility and this one cancels a pending hide.
			_element.AddOnResetAction(n => {
				_counter = -1;
				_action = () => {};
			});
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	// ゲームクリア判定
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	// リセットボタン押された時の初期化
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

}
