/*
 * Clears once at least 70 percent of the tagged collision objects report isCutted. Start adds a
 * Question246_Collision to each and makes its parent's body dynamic; ResetQuestion resets each one
 * before the base reset.
 */
using UnityEngine;

public class Question246 : QuestionBase
{

    private Question246_Collision[] m_Budo;
    

    protected override void Start()
    {
        base.Start();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        m_Budo = new Question246_Collision[objs.Length];
        for (int index = 0; index < objs.Length; ++index)
        {
            m_Budo[index] = objs[index].AddComponent<Question246_Collision>();
            Rigidbody2D body = objs[index].transform.parent.gameObject.GetComponent<Rigidbody2D>();
            body.isKinematic = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        int target = 0;
        for (int index = 0; index < m_Budo.Length; ++index)
        {
            if (m_Budo[index].isCutted)
            {
                target++;
            }
        }

        // The threshold is a float: with 10 objects 7 cuts clear, with 3 objects 2.1 means all 3
        // are needed; the check runs every frame.
        if (target >= m_Budo.Length * 0.7f)
        {
            GameClear();

        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        for (int index = 0; index < m_Budo.Length; ++index)
        {
            m_Budo[index].Reset();
        }
        base.ResetQuestion();
    }
}
