/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question632 : ステ減あるのみ
/// 滑っていくブロックを、スプリング内のブロックにドッキングさせる
/// 最後に二つのブロックを押してフェードアウトさせる
/// </summary>
public class Question632 : QuestionBase
{
    private const string COLLISION = "Question632_Collision";

    public Question632() : base(){}

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Updates the frame.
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
