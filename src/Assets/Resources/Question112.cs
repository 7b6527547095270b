/*
 * Requires all check_target objects to be touched together for the length of a count animation.
 * Start attaches a collision component to each target and tints the one named parts_hakkeyoi_left
 * with m_Color. Update sets the animator's reset key whenever any target's HitCheck is false.
 * Otherwise it clears the keys and sets the clear flag once the animator is in END_ANIME_NAME.
 * Reset calls Reset on every stored component.
 */
using UnityEngine;

/// <summary>
/// 問題の作成：Question112
/// </summary>
public class Question112 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question112_Collision";

    /// <summary>
    /// 当たり判定用のスクリプト格納用
    /// </summary>
    private Question112_Collision[] m_QuestionScripts;

    public Question112()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();


        //目標物に格納する
        GameObject[] l_CheckObj = GameObject.FindGameObjectsWithTag("check_target");
        int l_CheckObjCnt = l_CheckObj.Length;
        m_QuestionScripts = new Question112_Collision[l_CheckObjCnt];
        for (int l_Cnt = 0; l_Cnt < l_CheckObjCnt; l_Cnt++)
        {
            //目的のオブジェクトか確認。違かったら処理しない
            if (l_CheckObj[l_Cnt].name == "parts_hakkeyoi_left")
            {
                //色を変更
                SpriteRenderer l_SpriteRenderer = l_CheckObj[l_Cnt].GetComponent<SpriteRenderer>();
                l_SpriteRenderer.color = m_Color;
            }

            //スクリプト格納
            m_QuestionScripts[l_Cnt] = l_CheckObj[l_Cnt].AddComponent(System.Type.GetType(COLLISION)) as Question112_Collision;
        }

    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();


        //目標物を触っているか確認
        int l_QSLength = m_QuestionScripts.Length;
        // HitCheck is checked every frame, so losing contact on any one target sets the reset key
        // again rather than pausing the count.
        for (int l_Cnt = 0; l_Cnt < l_QSLength; ++l_Cnt)
        {
            //触っていなかったらクリア判定を行わず、
            //それまでのカウントをリセットし
            //カウントが終わってもクリアにしない処理に入る
            if (m_QuestionScripts[l_Cnt].HitCheck() == false)
            {
                //カウント中の記録を消す命令
                m_ClearCountAnime.SetBool(RESET_KEY, true);
                // Returning here skips the clear check, so the flag cannot be set on a frame where
                // any target is untouched.
                return;
            }
        }


        //クリアしていなかったら
        if (m_GameClear == false)
        {
            //上記の何れもがFalseだった状態
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            // Both keys are cleared on every frame that all targets are touched and the question
            // is not yet clear.
            m_ClearCountAnime.SetBool(RESET_KEY, false);


            //クリアした判定を入れない方法
            // trueになった後処理が走るのはアニメーションリセットがかかってからのため
            // trueのままになる処理はなくなった
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME) == true)
            {
                //クリアフラグをTrueにする
                m_GameClear = true;
            }
        }
    }

    /// <summary>
    /// クリア判定
    /// </summary>
    /// <returns>成功ならー＞true</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    // Reset Method
    public override void ResetQuestion()
    {
        //初期化
        base.ResetQuestion();


        //当たり判定格納用の変数を初期化
        int l_QSLength = m_QuestionScripts.Length;
        for (int l_Cnt = 0; l_Cnt < l_QSLength; ++l_Cnt)
        {
            m_QuestionScripts[l_Cnt].Reset();
        }
    }
}
