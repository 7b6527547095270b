/*
 * Clears the question once each tagged ball has been counted once. Start adds the collision
 * component to the clear target, tints the balls and sizes the hit list to the ball count. CountUp
 * records distinct ids and calls GameClear when the list is full.
 */
using UnityEngine;

public class Question227 : QuestionBase {
    const string COLLISION = "Question227_Collision";

    int m_BallCount = 0;
    int m_BallMax = 0;

    int[] m_HitId;
    
    protected override void Start()
    {
        base.Start();
                
        var colliders = GameObject.FindGameObjectWithTag("clear_target");
        colliders.AddComponent(System.Type.GetType(COLLISION));
                
        var check_targets = GameObject.FindGameObjectsWithTag("check_target");
        m_BallMax = check_targets.Length;
        Debug.Log(m_BallMax);

        SpriteRenderer sr = null;
        
        for(var i = 0; i < check_targets.Length; i++)
        {
            sr = check_targets[i].GetComponent<SpriteRenderer>();
            sr.color = m_Color;
        }
                
        m_HitId = new int[m_BallMax];
    }

    /// <summary>
    /// Repeated ids are ignored: with three balls, the ids 5, 5, 8, 9 give the counts 1, 1, 2, 3,
    /// and the question clears on the last one.
    /// </summary>
    public void CountUp(int id)
    {
        if(System.Array.IndexOf(m_HitId, id) >= 0)
        {
            return;
        }
        
        m_HitId[m_BallCount] = id;
        m_BallCount++;
        if(m_BallCount == m_BallMax)
        {
            GameClear();
        }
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
        m_BallCount = 0;
        for(var i = 0; i < m_HitId.Length; i++)
        {
            m_HitId[i] = 0;
        }
        base.ResetQuestion();
    }
}
