/*
 * Adds no judging of its own: Start, Update and ResetQuestion only call the base class, and
 * CheckClear reports the inherited m_GameClear flag.
 */
using UnityEngine;

/// <summary>
/// Question636 : ステころがり
/// ボールを目標地点にそれぞれたどり着かせる
/// </summary>
public class Question636 : QuestionBase
{
    private const string COLLISION = "Question636_Collision";

    public Question636() : base(){}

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
