/*
 * Prepares a question judged on trigger-enter collisions with the true flag. It walks objects
 * Layer1 to Layer5, makes every child rigidbody of each layer non-kinematic, and tells each layer
 * to ignore collisions between its children and those of every other layer.
 */
using UnityEngine;

public class Question386 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question386_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);

        for (int i = 0; i < 5; i++)
        {
            GameObject _layer = GameObject.Find("Layer" + (i + 1));
            Transform _layerTransform = _layer.transform;

            for (int j = 0; j < _layerTransform.childCount; j++)
            {
                // Each direct child must have a Rigidbody2D, or GetComponent returns null and this
                // line throws.
                _layerTransform.GetChild(j).gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            }

            for (int j = 0; j < 5; j++)
            {
                // Skipping i == j keeps a layer from ignoring itself. Each distinct pair is
                // handled twice, for example Layer1 with Layer2 and later Layer2 with Layer1.
                if (i != j)
                {
                    GameObject _target = GameObject.Find("Layer" + (j + 1));
                    _layer.IgnoreChildlenCollisions(_target);
                }
            }
        }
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
