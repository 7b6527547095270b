/*
 * Clears when a contact lasts through the whole count animation. Start gives each tagged collision
 * object a Question250_Collision whose id is its object name read as an integer; StartCount and
 * QuitCount start the count or set the reset key, and Update sets the clear flag when layer 0
 * reaches END_ANIME_NAME.
 */
using UnityEngine;

public class Question250 : QuestionBase
{

    private const string COLLISION = "Question250_Collision";
    private bool m_IsCount;

    protected override void Start()
    {
        base.Start();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        for (int index = 0; index < objs.Length; ++index)
        {
            Question250_Collision collision = objs[index].AddComponent<Question250_Collision>();
            // An object named 2 gets id 2; a name that is not an integer makes int.Parse throw a
            // FormatException.
            collision.id = int.Parse(objs[index].name);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (m_IsCount)
        {
            // カウントアニメの終了を確認
            AnimatorStateInfo animeInfo = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);
            if (animeInfo.IsName(END_ANIME_NAME))
            {
                if (!m_GameClear)
                {
                    m_GameClear = true;
                }
            }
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

    // パーツ接触時
    public void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    // パーツ接触解除時
    public void QuitCount()
    {
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
