/*
 * Sets zero gravity and attaches a Question184_Collision to every TARGET-tagged object, resolving
 * its type by name, and keeps each one. Update marks the question cleared on the first frame in
 * which none of them reports IsActive. ResetQuestion calls Reset on each of them after the base
 * reset.
 */
using UnityEngine;

/// <summary>
/// Question184
/// 
/// [遊び方]
/// 無重力状態で色つきのパーツの上にくるとその色に変わり管理してくれるパソコンが塗っていくので
/// 前の天才-2番ワールドの20番問題と同じように考えたらいい
/// 難しい問題なのでヒントを教えます
/// 198
/// </summary>
public class Question184 : QuestionBase
{

    private const string COLLISION = "Question184_Collision";

    private Question184_Collision[] m_QuestionScripts;

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        GameObject[] targets = GameObject.FindGameObjectsWithTag(TARGET);

        int _length = targets.Length;
        m_QuestionScripts = new Question184_Collision[_length];

        for (int i = 0; i < _length; i++) {
            // The cast throws if the added component is not a Question184_Collision. The array
            // keeps every part for the checks in Update and ResetQuestion.
            m_QuestionScripts[i] = (Question184_Collision) targets[i].AddComponent(System.Type.GetType(COLLISION));
        }
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (false == m_GameClear) {
            // The loop returns at the first active part. With IsActive values true, false it
            // returns at once; with false, false it falls through and sets m_GameClear. With no
            // parts, the question clears on the first Update.
            for (int i = 0, len = m_QuestionScripts.Length; i < len; i++) {
                if (m_QuestionScripts[i].IsActive) {                    
                    return;
                }
            }

            m_GameClear = true;
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();

        for (int i = 0, len = m_QuestionScripts.Length; i < len; i++) {
            m_QuestionScripts[i].Reset();
        }
    }
}
