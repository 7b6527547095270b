/*
 * Clears the question when the check_target object stays close to upright for the length of a
 * countdown animation. Start makes every question_root body dynamic and sets a 30-frame wait.
 * After that wait, Update compares the target's z rotation with a 3-degree window each frame.
 * Entering the window starts the countdown, leaving it resets the countdown, and reaching the end
 * state while inside sets the clear flag. ResetQuestion restores the wait and the check flag.
 */
using UnityEngine;

/// <summary>
/// 第六問題（認識問題用）
/// </summary>
public class Question117 : QuestionBase
{
    #region Public

	private const string COLLISION = "Question117_Collision";

	/// <summary>
	/// 初期関数
	/// </summary>
	protected override void Start ()
	{
		base.Start();

		GameObject[] questObjs = GameObject.FindGameObjectsWithTag ("question_root");
		int length = questObjs.Length;
		for (int i = 0; i < length; i++) {
			Rigidbody2D rb2d = questObjs [i].GetComponent<Rigidbody2D> ();
			// Non-kinematic bodies are moved by physics, so the objects can fall and tilt from the
			// start.
			rb2d.isKinematic = false;
		}

		GameObject _gameObject = GameObject.FindGameObjectWithTag ("check_target");
		m_TargetTrans = _gameObject.transform;
		m_Check = false;
        // Counted in Update calls, not seconds, so the delay lasts 30 frames whatever the frame
        // rate.
        m_WaitCnt = 30;
    }

	/// <summary>
	/// アップデート関数
	/// </summary>
	protected override void Update ()
	{
        base.Update();
        if (m_WaitCnt > 0)
        {
            m_WaitCnt--;
            return;
        }
        else
        {
            float angle = m_TargetTrans.rotation.eulerAngles.z;
            // eulerAngles.z lies in [0, 360), so a tilt of -2 degrees reads as 358 and is
            // accepted, 2 is accepted, and 4 or 356 is rejected.
            if (angle >= 357.0f || angle <= 3.0f)
            {
                // The animator keys change only when the rotation enters or leaves the window, not
                // on every frame.
                if (!m_Check)
                {
                    m_Check = true;
                    m_ClearCountAnime.SetBool(INIT_KEY, false);
                    m_ClearCountAnime.SetBool(RESET_KEY, false);
                }
            }
            else
            {
                if (m_Check)
                {
                    m_Check = false;
                    m_ClearCountAnime.SetBool(RESET_KEY, true);
                }
            }
        }

        // This runs on the same frame as the rotation check above, so a target that has just left
        // the window cannot be cleared.
        if (!m_GameClear && m_Check)
        {
            AnimatorStateInfo _animeType = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0);
            if (_animeType.IsName(END_ANIME_NAME))
            {
                m_GameClear = true;
            }
        }
    }

    /// <summary>
    /// クリア条件を調べる
    /// 外部から呼び出すことでチェック
    /// </summary>
    /// <returns>ゲームクリアかtrue/falseで返す</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// 初期状態に戻すときに使用
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
        m_Check = false;
        // After a reset the rotation is ignored again for 30 frames.
        m_WaitCnt = 30;
    }

    #endregion

    #region Private

    private Transform   m_TargetTrans;
    private int         m_WaitCnt;
    private bool        m_Check;

    #endregion
}
