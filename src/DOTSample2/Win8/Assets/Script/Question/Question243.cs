/*
 * Clears once every tagged collision object reports isCutted. Start adds a Question243_Collision
 * to each and makes its parent's Rigidbody2D dynamic; Update counts the cut ones every frame and
 * calls the inherited GameClear when all are cut, and ResetQuestion resets each component before
 * the base reset.
 */
using UnityEngine;

public class Question243 : QuestionBase
{

    private Question243_Collision[] m_Goya;
    private bool m_IsCount;


    protected override void Start()
    {
        base.Start();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        m_Goya = new Question243_Collision[objs.Length];
        for (int index = 0; index < objs.Length; ++index)
        {
            m_Goya[index] = objs[index].AddComponent<Question243_Collision>();
            Rigidbody2D body = objs[index].transform.parent.gameObject.GetComponent<Rigidbody2D>();
            body.isKinematic = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        int target = 0;
        for (int index = 0; index < m_Goya.Length; ++index)
        {
            if (m_Goya[index].isCutted)
            {
                target++;
            }
        }

        // Checked every frame, so GameClear is called again on each frame while all stay cut; with
        // no tagged objects 0 equals 0 and it is called at once.
        if (target == m_Goya.Length)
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
        for (int index = 0; index < m_Goya.Length; ++index)
        {
            m_Goya[index].Reset();
        }
        base.ResetQuestion();
    }

    // パーツ接触時
    void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    // パーツ接触解除時
    void QuitCount()
    {
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
