/*
 * Turns gravity off and attaches the COLLISION component to clear_target. CountStart and CoundEnd
 * set the inherited animator's bools, and Update sets m_GameClear once layer 0 reaches
 * END_ANIME_NAME.
 */
using UnityEngine;

public class Question232 : QuestionBase {
    const string COLLISION = "Question232_Collision";

    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();
        
        var clearTarget = GameObject.FindGameObjectWithTag("clear_target");
        clearTarget.AddComponent(System.Type.GetType(COLLISION));
    }

    protected override void Update()
    {
        base.Update();

        // No counting flag gates this: the state is polled every frame until cleared, and repeated
        // CountStart calls just rewrite the same bools.
        if(!m_GameClear)
        {
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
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

    public void CountStart()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    public void CoundEnd()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
