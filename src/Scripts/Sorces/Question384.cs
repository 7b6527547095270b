/*
 * Judges a question from hits on the clear_target object. Only colliders tagged check_target
 * count. An object named "left" clears the element when it hits left of x = -1 and colors
 * field_left. One named "right" clears it right of x = 1 and colors field_right.
 */
using UnityEngine;

public class Question384 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question384_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetTextColor(Color.black);
        SingletonScript<PhysicsDrawManagerScript>.Instance.drawColor = Color.black;

        QuestionElement _element = QuestionElement.Create(GameObject.FindGameObjectWithTag("clear_target"));
        // Default collider events are removed, so the hit action below is the only thing that
        // judges this element.
        _element.AllDeleteColliderEvents();
        _element.AddOnHitAction((Collider2D pCollider) =>
        {

            GameObject _other = pCollider.gameObject;
            if (!_other.tag.Equals("check_target")) { return; }

            // The default clear judgement is blocked for every qualifying hit, so only the
            // position checks below can set IsClear.
            _element.PreventClearJudge();

            Debug.Log(_other.name);
            float _posX = _other.transform.position.x;

            // For example, "left" hitting at x = -1.5 clears, but at x = -0.5 neither branch runs
            // and the element stays uncleared.
            if (_posX < -1f && _other.name.Equals("left"))
            {
                _element.IsClear = true;
                GameObject.FindGameObjectWithTag("field_left").SetColor(m_Color);
            }
            else if (_posX > 1f && _other.name.Equals("right"))
            {
                _element.IsClear = true;
                GameObject.FindGameObjectWithTag("field_right").SetColor(m_Color);
            }
        });

        _manager.AddElement(_element);
    }

    /// <summary>
    /// Update 함수는 매프레임 호출되어 업데이트 합니다.
    /// </summary>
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
