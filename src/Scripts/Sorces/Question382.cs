using UnityEngine;

public class Question382 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question382_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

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
