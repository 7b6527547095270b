/*
 * Adds the COLLISION component to the check_target object, tints it and shifts m_TextPos right by
 * 0.15. The question clears once the m_ClearCountAnime animator reaches END_ANIME_NAME.
 * ColliderStay and ColliderExit set the animator's INIT_KEY and RESET_KEY parameters.
 */
using UnityEngine;

public class Question58 : QuestionBase
{
    private const string COLLISION = "Question58_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject l_CheckTarget = GameObject.FindGameObjectWithTag("check_target");
        l_CheckTarget.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer l_renderer = l_CheckTarget.GetComponent<SpriteRenderer>();
        l_renderer.color = m_Color;

        m_TextPos.x += 0.15f;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // ゲームが時刻まで一切クリアされてないならば
        if (!m_GameClear)
        {

            // Reads the current state of animator layer 0 each frame; once m_GameClear is true
            // this check is skipped.
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                m_GameClear = true;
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

    public void ColliderStay()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
