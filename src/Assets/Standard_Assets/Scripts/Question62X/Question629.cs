/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question629 : ステビューのウロコ
/// 左に向けて盛り出ているビューの鱗を、取って動けなくさせる
/// </summary>
public class Question629 : QuestionBase
{
    private const string COLLISION = "Question629_Collision";

    public Question629() : base(){}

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
