/*
 * Clears the question after a countdown animation finishes while every check_target object stays
 * in its clear state. Start attaches a Question115_Collision to each check_target object and keeps
 * them in an array. Each frame Update starts the countdown once all of them report Clear and
 * resets it if any drops out. The clear flag is set when the animator reaches the end state.
 * ResetQuestion clears the countdown flag and resets every collision script.
 */
using UnityEngine;

/// <summary>
/// 第六問題（認識問題用）
/// </summary>
public class Question115 : QuestionBase
{
    #region Public

	private const string COLLISION = "Question115_Collision";

	/// <summary>
	/// 初期関数
	/// </summary>
	protected override void Start ()
	{
		base.Start();

        GameObject[] _gameObject = GameObject.FindGameObjectsWithTag("check_target");
        int _arrayLength = _gameObject.Length;
        // With no check_target objects the array is empty, so the check in Update passes at once
        // and the countdown starts on the first frame.
        m_QuestionScripts = new Question115_Collision[_arrayLength];
        // 全てにQuestion115_Collisionをセットしてく
        for (int i = 0; i < _arrayLength; i++)
        {
			// The component type is resolved from the COLLISION name at run time, and the result
			// is cast back so its Clear flag can be read.
			m_QuestionScripts[i] = _gameObject[i].AddComponent(System.Type.GetType(COLLISION)) as Question115_Collision;
        }

        m_ClearAnimation = false;
    }

	/// <summary>
	/// アップデート関数
	/// </summary>
	protected override void Update ()
	{
        base.Update();
        // Once cleared, the countdown logic no longer runs.
        if (m_GameClear) return;

        // クリア演出
        if (!m_ClearAnimation)
        {
            int _arrayLength = m_QuestionScripts.Length;
            for (int i = 0; i < _arrayLength; i++)
            {
                // 全てクリア出来ていなかったら何もしない
                if (!m_QuestionScripts[i].Clear)
                {
                    // While any target is not clear, INIT_KEY is set false again on every frame
                    // before the countdown has started.
                    m_ClearCountAnime.SetBool(INIT_KEY, false);
                    return;
                }
            }

            // カウントダウン演出
            m_ClearCountAnime.SetBool(RESET_KEY, false);
            // This flag moves later frames to the else branch, so the countdown is started only
            // once per run.
            m_ClearAnimation = true;
        }
        // クリア演錯中に、クリアできてない状態になったらカウントを止める
        else
        {
            int _arrayLength = m_QuestionScripts.Length;
            for (int i = 0; i < _arrayLength; i++)
            {
                // 一つでもクリア条件を満たしてなかったらやり直し
                if (!m_QuestionScripts[i].Clear)
                {
                    // A single target losing its clear state sends RESET_KEY true and returns to
                    // waiting for all targets.
                    m_ClearCountAnime.SetBool(RESET_KEY, true);
                m_ClearAnimation = false;
                    return;
                }
            }

            // Layer 0 of the animator reaching the end state means the countdown ran through with
            // every target still clear.
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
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
        // Without this, Update would stay in the countdown branch after a reset.
        m_ClearAnimation = false;

        int _arrayLength = m_QuestionScripts.Length;
        for (int i = 0; i < _arrayLength; i++)
        {
			m_QuestionScripts[i].Reset ();
        }
    }

    #endregion

	#region Private

	private Question115_Collision[] m_QuestionScripts;
    /// <summary>
    /// True while the countdown is running, which selects which branch Update takes.
    /// </summary>
    bool m_ClearAnimation;

    #endregion
}
