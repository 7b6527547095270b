/*
 * Pairs named colliders into trigger elements that are judged by comparing names. When the manager
 * reports a game clear, the normal clear is held back. Input is disabled and the balls are frozen
 * while clear_target fades to white over one second. After the fade, input is restored and
 * GameClear is called.
 */
using UnityEngine;

public class Question385 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question385_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {

        base.Start();

        StandStillObject[] _balls = StandStillObject.InitAll("quest_item");
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // The ++i inside the loop also advances i, so the loop runs twice: i = 0 pairs collider0
        // with collider1, and i = 2 pairs collider2 with collider3.
        for (int i = 0; i < 4; i++)
        {
            GameObject _collider = GameObject.Find("collider" + i);
            GameObject _checkTarget = GameObject.Find("collider" + ++i);

            QuestionElement _element = QuestionElement.Create(_collider, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, _collider.name ,_checkTarget.name);
            _manager.AddElement(_element);
        }

        _manager.RegisterOnGameClearDelegate(() =>
        {
            // The immediate clear is suppressed so that GameClear runs only after the fade
            // completes.
            _manager.PreventGameClear();

            SetIsReceiveInput(false);

            foreach(StandStillObject _b in _balls)
            {
                // Making the balls kinematic stops them moving during the animation.
                _b.gameObject.GetRigidbody().isKinematic = true;
            }

            GameObject clear_target = GameObject.FindGameObjectWithTag("clear_target");
            AnimationNode _animateNode = clear_target.GetComponent<AnimationNode>();
            // The completion callback re-enables input before calling GameClear; if it were
            // skipped, input would stay off.
            _animateNode.AnimateColor(UnityEngine.Color.white, 1.0f, () =>
            {
                SetIsReceiveInput(true);
                GameClear();
            });
        });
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
