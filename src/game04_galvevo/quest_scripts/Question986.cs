/*
 * Sets a car-like body moving and counts how many "check_target" objects are struck by a
 * "clear_target" collider. InitRideStatus sets the root velocity and the tire spin at start, and a
 * reset delegate runs it again on every reset. Each target gets an EventTarget hit action. That
 * action counts a target once, shrinks it, and clears the only element once half of the targets
 * are hit. A second reset delegate empties the hit record and restores the targets' scale. The
 * counter and the ID list are locals captured by these delegates, so they are the shared state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Question986 : QuestionBase
{

    private const string COLLISION = "Question986_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // QuestionJudgeManager
        QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();

        // GameObject
        GameObject[] _water = GameObject.FindGameObjectsWithTag("check_target");

        // Counter
        int _counter = 0;
        // Holds instance IDs of targets already counted, so a target hit again is not counted
        // twice.
        List<int> _hitted = new List<int>();

        // InitRideStatus
        InitRideStatus();
        // Gives the body the same starting motion again after every reset.
        RegisterResetDelegate(delegate()
        {
            InitRideStatus();
        });

        // Only Element
        QuestionElement _element = QuestionElement.Create(gameObject);
        manager.AddElement(_element);

        foreach (GameObject _w in _water)
        {
            EventTarget e = _w.AddComponent<EventTarget>();
            e.AddOnHitAction(delegate(Collision2D collision)
            {
                if (collision.collider.gameObject.tag.Equals("clear_target") && _hitted.IndexOf(_w.GetInstanceID()) == -1)
                {
                    _hitted.Add(_w.GetInstanceID());

                    _counter += 1;
                    _w.GetRigidbody().gameObject.transform.localScale = new Vector2(0.08f, 0.08f);
                    // The threshold is half the target count, rounded up in effect. With 5
                    // targets, 3 hits reach 2.5; with 4 targets, 2 hits are enough.
                    if (_counter >= _water.Length * 0.5f)
                    {
                        _element.IsClear = true;
                    }
                }
            });
        }

        RegisterResetDelegate(delegate()
        {
            foreach (GameObject _w in _water)
            {
                _hitted.Clear();
                _counter = 0;
                // Puts the scale back to 0.8, ten times the 0.08 that a hit sets.
                _w.GetRigidbody().gameObject.transform.localScale = new Vector2(0.8f, 0.8f);
            }
        });
	}

    /// <summary>
    /// 物体の初期状態を代入する
    /// </summary>
    private void InitRideStatus()
    {
        GameObject _root = GameObject.FindGameObjectWithTag("quest_item").transform.parent.gameObject;
        // The root found through the "quest_item" object's parent starts at velocity (35.3,
        // -31.2).
        _root.GetComponent<Rigidbody2D>().velocity = new Vector2(35.3f, -31.2f);

        // Looks up Tire1 to Tire4 by name and spins each one at angular velocity 20.
        for (int i = 1; i <= 4; i++)
        {
            GameObject _tire = GameObject.Find("Tire" + i);
            _tire.GetComponent<Rigidbody2D>().angularVelocity = 20;
        }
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
