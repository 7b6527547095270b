/*
 * Attaches the component named by COLLISION to the check_target object and tints that object's
 * sprite m_Color. ColliderStay and ColliderExit, called from that component, drive the clear-count
 * animator's INIT_KEY and RESET_KEY flags. Update sets m_GameClear once layer 0 of the animator is
 * in the END_ANIME_NAME state.
 */
using UnityEngine;
using System;

public class Question82 : QuestionBase {

    const string COLLISION = "Question82_Collision";
    protected override void Start () {
        base.Start();
        GameObject checkObject = GameObject.FindGameObjectWithTag("check_target");
        // Type.GetType resolves the component class from the COLLISION string at run time, so a
        // class with exactly that name must exist.
        checkObject.AddComponent(Type.GetType(COLLISION));

        var sprite = checkObject.GetComponent<SpriteRenderer>();
        sprite.color = m_Color;
    }
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();

        // ゲームクリアに達成してない時のみ
        if (!m_GameClear)
        {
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

    // 判定オブジェクトにアタッチされているColliderクラスから
    public void ColliderStay()
    {
        // Turning INIT_KEY off and RESET_KEY on, in that order, is what ColliderStay sends to the
        // animator.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit()
    {
        // アタッチされたスクリプトの当たり判定終了時に呼ばれる
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

}
