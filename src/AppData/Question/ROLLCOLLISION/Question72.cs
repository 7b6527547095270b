/*
 * Clears after a contact lasts until the clear-count animation reaches its end. Start attaches the
 * COLLISION component and tints the check_target object. ObjectEnter sets m_ObjectHit and releases
 * the animator. ObjectExit clears m_ObjectHit and puts the animator back into reset. Update sets
 * m_GameClear once the flag is set and END_ANIME_NAME is playing.
 */
using UnityEngine;

public class Question72 : QuestionBase 
{
    //使用するクラス名を定義
    private const string COLLISION = "Question72_Collision";
  
    /// <summary>
    /// Set by ObjectEnter and cleared by ObjectExit; Update only moves toward clear while it is
    /// true.
    /// </summary>
    private bool m_ObjectHit;
	// Use this for initialization
	protected override void Start ()
    {
        //オブジェクトが持っているクラス名を定義したクラスを付ける
        base.Start();
        GameObject go = GameObject.FindGameObjectWithTag("check_target");
        go.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
        sp.color = m_Color;
	}
	
	// Update is called once per frame
	protected override void Update ()
    {
        base.Update();

        if (!m_GameClear && m_ObjectHit)
        {
            //モーションの再生が終わったらクリア
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                // Stays true once set, because ObjectExit does not clear it.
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

    //接触している間の処理を記入
    public void ObjectEnter(GameObject _collider)
    {
        m_ObjectHit = true;

        //モーションの再生をストップさせる
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    //接触がなくなったときの処理を記入
    public void ObjectExit(GameObject _collider)
    {
        // Clearing the flag stops Update from clearing even if the end state is reached later.
        m_ObjectHit = false;

        //モーションの再生をリセットする
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
