/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question638 : ステくるくるシュート
/// 手前のバーを最大角度まで回転させて、
/// 蓋を開き、ブロックを落下させる
/// </summary>
public class Question638 : QuestionBase
{
    private const string COLLISION = "Question638_Collision";

    public Question638() : base(){}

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
