/*
 * Replaces the plain game clear with a short absorb animation. When the manager reports a clear,
 * the delegate holds the clear back, blocks input and removes drawn objects. It then makes the
 * "check_target" body kinematic and moves it to the "clear_target" world position over 0.3
 * seconds. When the move ends, the item's sprite and colliders are turned off and the child named
 * "Animation" is shown. One second later, input comes back and GameClear completes the clear.
 */
using System;
using System.Collections;
using UnityEngine;

public class Question989 : QuestionBase
{

    private const string COLLISION = "Question989_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // QuestionJudgeManager
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

        // OnGameClear
        _manager.RegisterOnGameClearDelegate(delegate()
        {
            // Keeps the clear from completing until the GameClear call after the one-second wait.
            _manager.PreventGameClear();
            SetIsReceiveInput(false);

            // clear line
            SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();

            // GameObject
            GameObject _fuji = GameObject.FindGameObjectWithTag("check_target");
            GameObject _target = GameObject.FindGameObjectWithTag("clear_target");
            Debug.Log(_fuji);

            Rigidbody2D _root = _fuji.GetRigidbody();
            // Made kinematic so physics cannot pull the body off its path during the animation.
            _root.isKinematic = true;

            AnimationNode _anime = _root.gameObject.AddComponent<AnimationNode>();
            // Moves to the target's world position as it was when the clear began.
            _anime.AnimatePosition(_target.transform.position, 0.3f, delegate()
            {
                // The body is hidden and its colliders are disabled so it no longer shows or
                // collides.
                _root.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
                Collider2D[] _cols = _root.gameObject.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D c in _cols)
                {
                    c.enabled = false;
                }

                gameObject.transform.FindChild("Animation").gameObject.SetActive(true);
                StartCoroutine(WaitTime(1.0f, delegate()
                {
                    SetIsReceiveInput(true);
                    _manager.GameClear();
                }));
            });
        });
	}

    /// <summary>
    /// 指定秒数経った後に処理を行います
    /// </summary>
    /// <param name="time"></param>
    /// <param name="onWait"></param>
    /// <returns></returns>
    private IEnumerator WaitTime(float time, Action onWait)
    {
        // Waits the given seconds and then calls the callback. It only works when run through
        // StartCoroutine.
        yield return new WaitForSeconds(time);
        onWait();
    }

	/// <summary>
	/// 更新時の処理を記述する
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// クリア判定をチェックする
	/// IN: 引数なし
	/// OUT: クリア(true) or クリアじゃない(false)
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// QuestionManagerScript.ResetQuestion()をオーバーライドしたもの
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
