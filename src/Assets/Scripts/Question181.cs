/*
 * Sets zero gravity, tints the TARGET object and attaches a component to the CLEAR object,
 * resolving its type from the COLLISION name. ColliderEnter lowers INIT_KEY and RESET_KEY on
 * m_ClearCountAnime, and ColliderExit raises RESET_KEY. Update sets m_GameClear once the
 * animator's base layer reaches END_ANIME_NAME.
 */
using UnityEngine;

/// <summary>
/// Question181
/// 
/// [遊び方]
/// 無重力状態でボールを塗り潰すのとワザと塗りつぶさないようにして残して片方を通らせてクリアの問題
/// </summary>
public class Question181 : QuestionBase
{
    private const string COLLISION = "Question181_Collision";

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        GameObject target = GameObject.FindGameObjectWithTag(TARGET);
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

        GameObject obj = GameObject.FindGameObjectWithTag(CLEAR);
        obj.AddComponent(System.Type.GetType(COLLISION));
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Once the flag is set, the animator is no longer polled.
        if (false == m_GameClear) {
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

    public void ColliderEnter()
    {
        // The pairing is the reverse of Question159: here contact clears RESET_KEY and leaving
        // sets it.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
