/*
 * Turns contact with the check target into a timed clear. ObjectEnter starts the inherited
 * clear-count animator and ObjectExit sends it back to reset. Update marks the question cleared
 * only while contact is held and the animator has reached its end state, so leaving before the
 * count finishes prevents clearing.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Question133 : QuestionBase
{
	private const string COLLISION = "Question133_Collision";

    /// <summary>
    /// True between ObjectEnter and ObjectExit, and gates the end-state check in Update.
    /// </summary>
    private bool m_ObjectHit = false;

    // 初期処理
    protected override void Start()
    {
        base.Start();

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        checkTarget.AddComponent(Type.GetType(COLLISION));

        SpriteRenderer sr = checkTarget.GetComponent<SpriteRenderer>();
		sr.color = m_Color;

        m_ObjectHit = false;
    }

    protected override void Update()
    {
        base.Update();

        if (!m_GameClear && m_ObjectHit)
        {
           if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
           {
                m_GameClear = true;
           }
        }
    }

    // クリア判定
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    // 問題リセット
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    public void ObjectEnter(GameObject _collider)
    {
        m_ObjectHit = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
    public void ObjectExit(GameObject _collider)
    {
        m_ObjectHit = false;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
