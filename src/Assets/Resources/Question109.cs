/*
 * Tracks whether every check_target object has been touched. Start attaches a collision component
 * to each target and keeps them in an array. Update sets the clear flag once all of them report a
 * hit, and reset calls Reset on each component. Physics drawing is switched to show bounciness
 * only.
 */
using UnityEngine;

/// <summary>
/// 問題の作成：Question109
/// </summary>
public class Question109 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question109_Collision";

    /// <summary>
    /// 当たり判定用のスクリプト格納用
    /// </summary>
    private Question109_Collision[] m_QuestionScripts;

    public Question109()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();


        //バウンシーネスだけを表示する
        SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode = true;

        //目標物に格納する
        GameObject[] l_CheckObj = GameObject.FindGameObjectsWithTag("check_target");
        int l_CheckObjCnt = l_CheckObj.Length;
        m_QuestionScripts = new Question109_Collision[l_CheckObjCnt];
        for (int l_Cnt = 0; l_Cnt < l_CheckObjCnt; l_Cnt++)
        {
            // The component type is looked up by name, and the cast result is the reference that
            // Update and ResetQuestion read.
            m_QuestionScripts[l_Cnt] = l_CheckObj[l_Cnt].AddComponent(System.Type.GetType(COLLISION)) as Question109_Collision;
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();


        //すべての目標物を触ったか確認
        int l_QSLength = m_QuestionScripts.Length;
        // The loop returns at the first target without a hit, so the flag is set only when all
        // targets are hit. With no targets the loop is skipped and the flag is set on the first
        // frame.
        for (int l_Cnt = 0; l_Cnt < l_QSLength; ++l_Cnt)
        {
            if (m_QuestionScripts[l_Cnt].IsHit() == false)
            {
                return;
            }
        }

        //クリアフラグをTrueにする
        m_GameClear = true;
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
