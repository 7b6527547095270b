/*
 * Clears only when every check_target object reports a hit. Start attaches a Question103_Collision
 * to each target and keeps them in an array. Update polls that array every frame, and
 * ResetQuestion clears each script's hit state.
 */
using UnityEngine;

using System;
public class Question103 : QuestionBase {
    private const string COLLISION = "Question103_Collision";

    private Question103_Collision[] m_QuestionScripts;

    protected override void Start()
    {
        base.Start();

        // 設定したかったオブジェクトのタグを設定する
        GameObject[] targets = GameObject.FindGameObjectsWithTag("check_target");
        int length = targets.Length;
        m_QuestionScripts = new Question103_Collision[length];

        for (int i = 0; i < length; i++)
        {
            m_QuestionScripts[i] = (Question103_Collision)targets[i].AddComponent(Type.GetType(COLLISION));
        }
    }

    protected override void Update()
    {
        base.Update();

        // いずれか一つでもfalseならクリアはしてない
        for (int i = m_QuestionScripts.Length, j = 0; j < i; j++)
        {
            if (!m_QuestionScripts[j].IsHit())
            {
                return;
            }
        }
        // Nothing in this class sets the flag back to false.
        m_GameClear = true;
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();

        // 衝突判定をリセットする
        for (int i = m_QuestionScripts.Length, j = 0; j < i; j++)
        {
            m_QuestionScripts[j].Reset();
        }
    }
}
