/*
 * Runs a clear countdown while something is reported as staying in the check_area object. Start
 * attaches a Question116_Collision to that object. ColliderStay starts the countdown and sets
 * check mode, and ColliderExit stops and resets it. While check mode is on, Update sets the clear
 * flag once the animator reaches the end state.
 */
using UnityEngine;

/// <summary>
/// 第六問題（認識問題用）
/// </summary>
public class Question116 : QuestionBase
{
    #region Public

	private const string COLLISION = "Question116_Collision";

	/// <summary>
	/// 初期関数
	/// </summary>
	protected override void Start ()
	{
		base.Start();

        m_CheckMode = false;

		GameObject _gameObject = GameObject.FindGameObjectWithTag ("check_area");
		// The component type is resolved from the COLLISION name at run time.
		_gameObject.AddComponent (System.Type.GetType (COLLISION));
    }

	/// <summary>
	/// アップデート関数
	/// </summary>
	protected override void Update ()
	{
        base.Update();
        if (!m_GameClear && m_CheckMode)
        {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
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
    }


    public void ColliderStay()
    {
        // Repeated stay calls are ignored, so the countdown is started only by the first one.
        if (m_CheckMode) return;

        m_ClearCountAnime.SetBool(RESET_KEY, false);
        m_CheckMode = true;
    }

    public void ColliderExit()
    {
        if (!m_CheckMode) return;

        // INIT_KEY false and RESET_KEY true send the countdown back, and the guard above makes
        // extra exit calls do nothing.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
        m_CheckMode = false;
    }

    #endregion

	#region Private

    /// <summary>
    /// True from a stay call until the next exit call, and it gates the end-state check in Update.
    /// </summary>
    private bool m_CheckMode;

	#endregion
}
