/*
 * Attaches a component to the TARGET-tagged object, resolving its type from the COLLISION name,
 * and tints that object with m_Color. ColliderStay and ColliderExit set the RESET_KEY and INIT_KEY
 * bools on m_ClearCountAnime. Update sets m_GameClear once that animator reaches the
 * END_ANIME_NAME state.
 */
using UnityEngine;

/// <summary>
/// Question159
/// 
/// [遊び方]
/// 二つのゴールが同時に入ったらクリアの問題
/// ゴールは板がついているのでそこで滑り雨の中に入れる
/// </summary>
public class Question159 : QuestionBase
{

    private const string COLLISION = "Question159_Collision";

	// Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject target = GameObject.FindGameObjectWithTag(TARGET);
        target.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (false == m_GameClear) {
            // Layer 0 is the animator's base layer. This check runs every frame until the flag is
            // set, and then it stops.
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    public void ColliderStay()
    {
        // While contact lasts, INIT_KEY is false and RESET_KEY is true; ColliderExit lowers
        // RESET_KEY again.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
