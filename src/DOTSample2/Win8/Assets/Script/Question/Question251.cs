/*
 * Clears when the clear target's component reports a Length equal to the number of tagged
 * collision objects and that lasts for the whole count animation. Start attaches the component to
 * the clear target, tints each tagged object, caps it with a SpeedLimitter at 5, and stores how
 * many there are. Each Update compares Length with that number to start or stop the count, then
 * sets the clear flag when layer 0 reaches END_ANIME_NAME.
 */
using UnityEngine;

public class Question251 : QuestionBase
{
    private const string COLLISION = "Question251_Collision";
    
    private bool m_IsCount;
    private Question251_Collision clearTarget;
    private int clearCount;

    protected override void Start()
    {
        base.Start();

        GameObject clearObject = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        clearObject.AddComponent(System.Type.GetType(COLLISION));
        // The component added by type name is fetched back as its class so Update can read its
        // Length.
        clearTarget = clearObject.GetComponent<Question251_Collision>();

        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        for(int index = 0; index < objs.Length; ++ index)
        {
            SpriteRenderer renderer = objs[index].GetComponent<SpriteRenderer>();
            renderer.color = new Color(0.91f, 0.45f, 0.15f, 1f);
            SpeedLimitter limitter = objs[index].AddComponent<SpeedLimitter>();
            limitter.limit = 5f;
        }
        clearCount = objs.Length;
    }

    protected override void Update()
    {
        base.Update();

        // With 4 tagged objects the count starts only at Length 4; any other value stops it.
        if(clearTarget.Length == clearCount)
        {
            StartCount();
        }
        else
        {
            QuitCount();
        }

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

    void StartCount()
    {
        if (!m_IsCount)
        {
            m_IsCount = true;
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }

    void QuitCount()
    {
        if (m_IsCount)
        {
            m_IsCount = false;
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
    }
}
