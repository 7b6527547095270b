/*
 * Judges two items that both snap into place once their tag check against "clear_target" passes. A
 * shared onConnected action makes the item's rigidbody kinematic and animates it to a point just
 * below the background sprite, with the position and the rotation each taking 0.3 seconds. The
 * "quest_item" element starts out cleared and only snaps. The "check_target" element must pass a
 * rotation check; it then slides itself and the background, and marks itself clear only when the
 * background animation ends. A reset delegate stops all animations, gives physics back to both
 * items and moves the sprite back.
 */
using System;
using UnityEngine;

public class Question981 : QuestionBase
{

    private const string COLLISION = "Question981_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // QuestionJudgeManager
        QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();

        // GameObject of items
        GameObject _originalQ = GameObject.FindGameObjectWithTag("quest_item");
        GameObject _dalroLor = GameObject.FindGameObjectWithTag("check_target");

        // GameObject of background
        SpriteRenderer _clearSprite = GameObject.FindGameObjectWithTag("clear_target").transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
        // Uses the sprite's local position lowered by 0.2. For example, a local position of (1.0,
        // -3.0) gives a target of (1.0, -3.2).
        Vector2 _targetPos = new Vector2(_clearSprite.gameObject.transform.localPosition.x,
            _clearSprite.gameObject.transform.localPosition.y - 0.2f);

        // OnConnectAction
        Action<QuestionElement, Action> onConnected = delegate(QuestionElement e, Action onAnimated)
        {
            // AnimationNode
            Rigidbody2D _rigidbody = ExtendUtil.GetRigidbody(e.gameObject);
            AnimationNode _node = _rigidbody.gameObject.GetComponent<AnimationNode>();

            // Makes the body kinematic so physics no longer moves it while AnimationNode drives
            // its position.
            _rigidbody.isKinematic = true;
            _node.AnimatePosition(_targetPos, 0.3f);
            // Only the rotation animation receives the completion callback, and both animations
            // last 0.3 seconds. Callers chain their follow-up steps on this callback.
            _node.AnimateRotation(Vector3.zero, 0.3f, onAnimated);
        };

        // First Element
        QuestionElement _e0 = QuestionElement.Create(_originalQ, EventTarget.CollisionType.TRIGGER_ENTER, false);
        _e0.SetCompareAttribute(QuestionElement.CompareType.TAG, _originalQ.tag, "clear_target");
        // This element starts out cleared, so its contact only causes the snap animation.
        _e0.SetDafaultClearState(true);

        // first
        _e0.AddOnClearAction(delegate(GameObject obj)
        {
            onConnected(_e0, delegate{});
        });

        // Second Element (main)
        QuestionElement _e1 = QuestionElement.Create(_dalroLor, EventTarget.CollisionType.TRIGGER_ENTER, false);
        _e1.SetCompareAttribute(QuestionElement.CompareType.TAG, _dalroLor.tag, "clear_target");

        // second
        _e1.AddOnClearAction(delegate(GameObject obj)
        {
            // If the rotation check fails, this contact does nothing, and a later contact can try
            // again.
            if (!_e1.CheckRotation()) return;
            // Stops further judging of this element, so repeated contacts during the animations do
            // not start the sequence again. Drawn objects are removed next so they cannot push the
            // item.
            _e1.PreventClearJudge();
            SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();

            onConnected(_e1, delegate()
            {
                AnimationNode _fujiAnime = _e1.gameObject.GetRigidbody().gameObject.GetComponent<AnimationNode>();
                AnimationNode _bgAnime = _clearSprite.gameObject.GetComponent<AnimationNode>();

                _fujiAnime.AnimatePosition(new Vector2(0, 0.3f), 0.3f);
                _bgAnime.AnimatePosition(new Vector2(0, 0.5f), 0.3f, delegate()
                {
                    // Clear is set only from the background animation's callback. The question
                    // therefore clears only after every animation step has finished.
                    _e1.IsClear = true;
                });
            });
        });

        // AddElements
        manager.AddElement(_e0);
        manager.AddElement(_e1);

        // Registered for resets. It stops every AnimationNode in the scene, makes both item bodies
        // dynamic again and puts the background sprite back at world position (0, -3.12).
        RegisterResetDelegate(delegate()
        {
            AnimationNode[] _nodes = FindObjectsOfType<AnimationNode>();

            // node
            foreach (AnimationNode node in _nodes)
            {
                node.ClearAnimation();

                _originalQ.GetRigidbody().isKinematic = false;
                _dalroLor.GetRigidbody().isKinematic = false;
                _clearSprite.gameObject.transform.position = new Vector2(0, -3.12f);
            }
        });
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
