/*
 * Clearing this question needs a report from every collision-tagged object. Start gives each one a
 * Question256_Collision and tints its sprite with m_Color. Each report calls Count, and
 * ResetQuestion resets every component and the tally.
 */
using UnityEngine;

public class Question256 : QuestionBase
{
    private const string COLLISION = "Question256_Collision";

    private Question256_Collision[] m_Katsuos;
    private int m_ClearCount;
    public Color Color {
        get {
            return m_Color;
        }
    }

    protected override void Start()
    {
        base.Start();

        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        m_Katsuos = new Question256_Collision[objs.Length];
        for (int index = 0; index < objs.Length; ++index)
        {
            m_Katsuos[index] = objs[index].AddComponent<Question256_Collision>();
            SpriteRenderer renderer = objs[index].GetComponent<SpriteRenderer>();
            renderer.color = m_Color;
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
        for (int index = 0; index < m_Katsuos.Length; ++index)
        {
            m_Katsuos[index].Reset();
        }
        m_ClearCount = 0;
        base.ResetQuestion();
    }

    public void Count()
    {
        m_ClearCount++;
        // Equality rather than >= means clear fires only when the tally hits the object count
        // exactly. With three objects the third call clears, and with none it never clears.
        if(m_ClearCount == m_Katsuos.Length)
        {
            GameClear();
        }
    }
}
