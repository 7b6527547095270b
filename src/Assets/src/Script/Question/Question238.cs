/*
 * Clears the question after four target hits reported through OnHitTarget, each of which blackens
 * the hit sprite and stores it. ResetQuestion restores the stored sprites to a fixed colour, sets
 * the index back to zero and resets the collision component that Start added to the check target.
 */
using UnityEngine;

public class Question238 : QuestionBase {
	const string COLLISION = "Question238_Collision";
	
    Question238_Collision m_CheckCollision;
    SpriteRenderer[] m_TargetSprites;
    int m_index;
	protected override void Start()
	{
		base.Start();

        var check_target = GameObject.FindGameObjectWithTag("check_target");
        m_CheckCollision = (Question238_Collision)check_target.AddComponent(System.Type.GetType(COLLISION));

        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;

        m_TargetSprites = new SpriteRenderer[4];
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
        for(int i = 0; i < m_TargetSprites.Length; i++)
        {
            if(m_TargetSprites[i] != null)
            {
                m_TargetSprites[i].color = new Color(0.52f,0.13f,0.30f);
            }
        }

        m_index = 0;
        m_CheckCollision.Reset();

        base.ResetQuestion();
    }

    /// <summary>
    /// Each call fills the next slot; the fourth call makes the index equal the array length and
    /// calls GameClear.
    /// </summary>
    public void OnHitTarget(SpriteRenderer sr)
    {
        Debug.Log(m_index);
        m_TargetSprites[m_index] = sr;
        m_index++;
        sr.color = Color.black;

        if(m_index == m_TargetSprites.Length)
        {
            GameClear();
        }
    }
    
}
