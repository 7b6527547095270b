/*
 * Turns gravity off, attaches a Question594_Collision component to each check_target object, and
 * clears once none of them reports IsActive. Update returns early on the first active component,
 * so m_GameClear is set only on a frame where all are inactive; with no check_target objects it is
 * set on the first frame. ResetQuestion calls Reset on each attached component after the base
 * reset.
 */
using UnityEngine;

public class Question594 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question594_Collision";
    //===================================================

    private Question594_Collision[] m_QuestionScripts; 

    public Question594() { }
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        // 基底クラスで初期化
        base.Start();

        GameObject[] _target_objs = GameObject.FindGameObjectsWithTag("check_target");
        int max = _target_objs.Length;
        m_QuestionScripts = new Question594_Collision[max];
        for(int i = 0;i< max;i++)
        {
            // The component is added by type name and cast so that IsActive and Reset can be
            // called on it later.
            m_QuestionScripts[i] = (Question594_Collision)_target_objs[i].AddComponent(System.Type.GetType(COLLISION));
        }
    }

    protected override void Update()
    {
        // 基底クラスで更新をする
        base.Update();
        if (!m_GameClear)
        {
            for(int i = 0, max = m_QuestionScripts.Length; i < max; i++)
            {
                if (m_QuestionScripts[i].IsActive)
                    return;
            }
            m_GameClear = true;
        }
    }

    /// <summary>
    /// クリア判定をここで記述
    /// </summary>
    /// <returns>もし、クリアならばtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// クエスチョンリセット
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
        for (int i = 0, max = m_QuestionScripts.Length; i < max; i++)
            m_QuestionScripts[i].Reset();
    }
}
