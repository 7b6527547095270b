/*
 * At start, collects the Question166_Collision component from every object tagged CLEAR. Each
 * frame it counts how many of them report hasBall and calls GameClear when all of them do.
 */
using UnityEngine;

/// <summary>
/// Question166
/// 
/// [遊び方]
/// ボールをパーツに引っかけて持ち運んでゴールに入れる
/// </summary>
public class Question166 : QuestionBase
{
    private const string COLLISION = "Question166_Collision";

    private Question166_Collision[] m_Collisions;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject[] targets = GameObject.FindGameObjectsWithTag(CLEAR);
        m_Collisions = new Question166_Collision[targets.Length];

        for (int i = 0; i < m_Collisions.Length; i++) {
            // GetComponent returns null when an object lacks the component, so each CLEAR object
            // needs one or the hasBall read in Update fails.
            m_Collisions[i] = targets[i].GetComponent<Question166_Collision>();
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        int _count = 0;
        for (int i = 0; i < m_Collisions.Length; i++) {
            if (m_Collisions[i].hasBall) {
                _count ++;
            }
        }

        // With three goals, this fires only when all three hold a ball. With no CLEAR objects, 0
        // equals 0, so GameClear runs on the first frame. It is also called again every frame
        // while the condition holds.
        if (_count == m_Collisions.Length) {
            GameClear();
        }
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
