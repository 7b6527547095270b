/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question633 : ステりきれなかったやつら
/// 残りの鱗を取り、動けなくさせる
/// </summary>
public class Question633 : QuestionBase
{
    private const string COLLISION = "Question633_Collision";

    public Question633() : base(){}

    protected override void Start()
    {
        base.Start();

    }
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
