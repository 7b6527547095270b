/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question634 : ステƎookａ
/// 文字の書かれたボールを元の色のボックスに入れる
/// </summary>
public class Question634 : QuestionBase
{
    private const string COLLISION = "Question634_Collision";

    public Question634() : base(){}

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
