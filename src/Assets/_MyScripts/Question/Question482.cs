/*
 * Drives a gauge needle from the stretch of a spring joint and marks the question cleared while
 * the needle sits inside a fixed angle window. Start builds one judge element on the quest_item
 * object with its collider events removed, so only its per-update delegate sets IsClear. The same
 * delegate turns drawing off once the draw_root object has a Rigidbody2D. The reset and game-clear
 * delegates turn drawing back on. _isTouched and _isReset are shared by the update and reset
 * closures.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(8)
/// 横スクロール演出
/// </summary>
public class Question482 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question482_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetClearCount(true);
        GameObject _table = GameObject.FindGameObjectWithTag("quest_item");
        Rigidbody2D _tableRigidbody = _table.GetRigidbody();
        SpringJoint2D _joint = _tableRigidbody.gameObject.GetComponent<SpringJoint2D>();

        GameObject _needle = GameObject.FindGameObjectWithTag("left_check_target");
        bool _isTouched = false;
        bool _isReset = false;
        QuestionElement _element = QuestionElement.Create(_table);
        _element.AllDeleteColliderEvents();
        _element.AddOnUpdateDelegate((int pValue) =>
        {
            // After a reset the first update only clears the flag and returns, so measuring
            // resumes on the following update.
            if(_isReset)
            {
                _isReset = false;
                return;
            }
            // The anchors are added to the transform positions as plain offsets, without the
            // objects' rotation or scale.
            float _currentDistance = Vector2.Distance(_table.transform.position + (Vector3)_joint.anchor, _joint.connectedBody.transform.position + (Vector3)_joint.connectedAnchor);
            float _near = 2.43f;
            float _far = 2.97f;
            // The distance maps linearly onto a rate between the near and far bounds and is
            // clamped to 0..1. For example, 2.70 gives 1 - 0.27 / 0.54 = 0.5, anything at or below
            // 2.43 gives 1, and anything at or above 2.97 gives 0.
            float _rate = 1f - ((_currentDistance - _near) / (_far - _near));
            _rate = Mathf.Min(1f, _rate);
            _rate = Mathf.Max(0f, _rate);
            float _clearZ = 217f;
            float _fixTime = 8f;

            _needle.transform.eulerAngles = new Vector3(0, 0, -360f * _rate);
            // Reading eulerAngles.z back yields 0 to 360, so the negative angle set above wraps
            // (-180 reads as 180). The window 209..225 is therefore reached for rates of about
            // 0.375 to 0.419.
            if ((_clearZ - _fixTime <= _needle.transform.eulerAngles.z) && (_needle.transform.eulerAngles.z <= _clearZ + _fixTime))
            {
                _element.IsClear = true;
            }
            else
            {
                _element.IsClear = false;
            }

            GameObject _parentObject = GameObject.FindGameObjectWithTag("draw_root");
            // _isTouched makes this switch happen once per attempt, on the first update in which
            // the draw_root object carries a Rigidbody2D.
            if (!_isTouched && _parentObject != null && _parentObject.GetComponent<Rigidbody2D>() != null)
            {
                _isTouched = true;
                SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = false;
            }
        });
        jManager.AddElement(_element);

        // On reset, drawing is enabled again, the one-shot flag is cleared and the next update is
        // skipped.
        RegisterResetDelegate(() =>
        {
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
            _isTouched = false;
            _isReset = true;
        });

        jManager.RegisterOnGameClearDelegate(() =>
        {
            SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
        });
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// クリアしたかどうか
    /// </summary>
    /// <returns>クリアしたらtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// リセット時に呼ばれる
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    #endregion
}
