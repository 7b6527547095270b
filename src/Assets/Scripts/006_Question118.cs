/*
 * Clears the question on the first frame where every check_target object reports a hit. Start
 * attaches a Question118_Collision to each check_target object and keeps them in an array. Update
 * checks each one's IsHit, and ResetQuestion calls Reset on every one of them.
 */
using UnityEngine;

/// <summary>
/// 第六問題
/// </summary>
public class Question118 : QuestionBase
{
    #region Public

	private const string COLLISION = "Question118_Collision";

	/// <summary>
	/// 初期関数
	/// </summary>
	protected override void Start ()
	{
		base.Start();

        GameObject[] _gameObject = GameObject.FindGameObjectsWithTag("check_target");
        int _arrayLength = _gameObject.Length;
        m_QuestionScripts = new Question118_Collision[_arrayLength];
        // 全てにQuestion118_Collisionをセットしてく
        for (int i = 0; i < _arrayLength; i++)
        {
			m_QuestionScripts[i] = _gameObject[i].AddComponent(System.Type.GetType(COLLISION)) as Question118_Collision;
        }
	}

	/// <summary>
	/// アップデート関数
	/// </summary>
	protected override void Update ()
	{
	    base.Update ();

        // The loop returns at the first target that is not hit, so all targets must be hit on the
        // same frame.
        int _collierLength = m_QuestionScripts.Length;
        for (int i = 0; i < _collierLength; i++)
        {
            // 一つでもクリア条件を満たしてなかったらfalse
            if(!m_QuestionScripts[i].IsHit())
            {
                return;
            }
        }

        // With no check_target objects the loop never returns early, so the question clears on the
        // first Update.
        m_GameClear = true;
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

        int _collierLength = m_QuestionScripts.Length;
        for (int i = 0; i < _collierLength; i++)
        {
			m_QuestionScripts[i].Reset ();
        }
    }

    #endregion

    #region Private

	private Question118_Collision[] m_QuestionScripts;
    #endregion
}
