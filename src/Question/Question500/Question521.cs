/*
 * Only runs QuestionBase's start, update and reset, and registers no judge here, so CheckClear
 * simply reports the inherited m_GameClear.
 */
using UnityEngine;

/// <summary>
/// 線に衝突したらクリア！
/// </summary>
public class Question521 : QuestionBase
{
    private const string COLLISION = "Question521_Collision";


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
