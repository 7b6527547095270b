/*
 * Clears when a target object is held upright for the length of a count animation. Start makes
 * every question_root body dynamic and sets a 30-frame start delay. After the delay, Update reads
 * the target's z rotation: entering the band within 3 degrees of upright starts the count, and
 * leaving it resets the count animator. The clear flag is set once the animator is in
 * END_ANIME_NAME. m_Check records which side of the band the target was on, so animator keys
 * change only on crossings. Reset restores the flag and the delay.
 */
using UnityEngine;

/// <summary>
/// 問題の作成：Question113
/// </summary>
public class Question113 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question113_Collision";

    /// <summary>
    /// 目標物のTrasform格納用
    /// </summary>
    private Transform m_TargetTrans;

    /// <summary>
    /// 行動開始判定用のカウント
    /// </summary>
    private int m_WaitCnt;

    /// <summary>
    /// クリア判定用
    /// </summary>
    private bool m_Check;

    public Question113()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();


        //物理演算するように設定
        GameObject[] l_RootStandObj = GameObject.FindGameObjectsWithTag("question_root");
        int l_RootStandObjCnt = l_RootStandObj.Length;
        for (int l_Cnt = 0; l_Cnt < l_RootStandObjCnt; ++l_Cnt)
        {
            Rigidbody2D l_Rigidbody2D = l_RootStandObj[l_Cnt].GetComponent<Rigidbody2D>();
            l_Rigidbody2D.isKinematic = false;
        }

        //目標物
        GameObject l_CheckObj = GameObject.FindGameObjectWithTag("check_target");
        m_TargetTrans = l_CheckObj.transform;

        //クリア判定用変数初期化
        m_Check = false;

        // The delay is counted in Update calls, not seconds, so the real wait depends on frame
        // rate.
        m_WaitCnt = 30;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();


        //開始待ち時間
        if (m_WaitCnt > 0)
        {
            --m_WaitCnt;
            return;
        }


        //更新
        float l_CheckZRotation = m_TargetTrans.rotation.eulerAngles.z;

        //目標物がてっぺんにあるか確認
        if (l_CheckZRotation >= 357.0f || l_CheckZRotation <= 3.0f)
        {
            // eulerAngles.z runs from 0 to 360, so a tilt of -2 degrees reads 358 and passes the
            // band test, while a tilt of 5 degrees fails it.
            if(m_Check == false)
            {
                //カウントを開始するため、上昇フラグをたてる
                m_Check = true;
                m_ClearCountAnime.SetBool(INIT_KEY, false);
                m_ClearCountAnime.SetBool(RESET_KEY, false);
            }
        }
        else
        {
            if (m_Check == true)
            {
                m_Check = false;
                m_ClearCountAnime.SetBool(RESET_KEY, true);
            }
        }

        // The animator is polled only while the target is upright and the question is not yet
        // clear, so leaving the band before END_ANIME_NAME never sets the flag.
        if (m_GameClear == false && m_Check == true)
        {
            var animeInfo = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);

            //クリアした判定を入れない方法
            // trueになった後処理が走るのはアニメーションリセットがかかってからのため
            // trueのままになる処理はなくなった
            if (animeInfo.IsName(END_ANIME_NAME) == true)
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


        m_Check = false         //クリア判定用
        ;
        // Restarting the delay makes the rotation check wait another 30 frames after each reset.
        m_WaitCnt = 30;         //開始待ち時間
    }
}
