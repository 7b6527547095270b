/*
 * Counts hits reported from the two collision components on the left and right targets, recolours
 * each reported sprite, and calls GameClear on the second hit. ResetQuestion zeroes the count,
 * resets both collision components and whitens both wall sprites before the base reset.
 */
using UnityEngine;

public class Question218 : Question161 {
	const string COLLISION = "Question218_Collision";
	
    int m_ClearCount = 0;
    SpriteRenderer m_WallLeftSprite;
    SpriteRenderer m_WallRightSprite;

    Question218_Collision m_LeftMoai;
    Question218_Collision m_RightMoai;
	
	protected override void Start()
	{

        base.Start();


        m_WallLeftSprite = GameObject.FindGameObjectWithTag("field_left").GetComponent<SpriteRenderer>();
        m_WallRightSprite = GameObject.FindGameObjectWithTag("field_right").GetComponent<SpriteRenderer>();


        m_LeftMoai = GameObject.FindGameObjectWithTag("left_check_target").GetComponent<Question218_Collision>();
        m_RightMoai = GameObject.FindGameObjectWithTag("right_check_target").GetComponent<Question218_Collision>();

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
        m_ClearCount = 0;

        m_LeftMoai.Reset();
        m_RightMoai.Reset();

         // リセットしたらそのままのカラーにしなきゃ
       m_WallLeftSprite.color = Color.white;
       m_WallRightSprite.color = Color.white;

        base.ResetQuestion();
    }

    /// <summary>
    /// Example: the first call makes the count 1 and only recolours; the second makes it 2 and
    /// calls GameClear; the exact comparison means a later call does not call it again.
    /// </summary>
    public void SetClearCount(SpriteRenderer renderer)
    {
        m_ClearCount++;
        renderer.color = m_Color;
        if(m_ClearCount == 2)
        {
            GameClear();
        }
    }
}
