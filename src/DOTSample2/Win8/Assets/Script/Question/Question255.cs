/*
 * Builds on Question161 and clears when a contact lasts through the whole count animation. Start
 * gives each tagged collision object a Question255_Collision with an id read from its name: names
 * from 100 up mark a part that stands still, the rest get a dynamic parent body. StartCount and
 * QuitCount drive the animator, and Update sets the clear flag once layer 0 reaches
 * END_ANIME_NAME.
 */
using UnityEngine;

public class Question255 : Question161
{
    private const string COLLISION = "Question255_Collision";
    private bool m_IsCount;

    protected override void Start()
    {
        base.Start();

        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        Debug.Log(objs.Length);
        for (int index = 0; index < objs.Length; ++index)
        {
            Question255_Collision collision = objs[index].AddComponent<Question255_Collision>();
            Debug.Log(objs[index].name);
            int id = int.Parse(objs[index].name);
            // Example: an object named 103 gets id 3, stands still and uses white as its move
            // color, while one named 3 also gets id 3 but moves, so a still part and a moving part
            // can share an id.
            if(id >= 100)
            {
                collision.id = id - 100;
                collision.isStandStill = true;
                collision.m_MoveColor = Color.white;
            }
            else
            {
                collision.id = id;
                Rigidbody2D body = objs[index].transform.parent.gameObject.GetComponent<Rigidbody2D>();
                body.isKinematic = false;
            }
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
