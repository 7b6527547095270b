/*
 * Attaches the component named by COLLISION to the check_target object, tints it, and clears the
 * question once the clear-count animator reaches its END_ANIME_NAME state. ColliderStay and
 * ColliderExit drive that animator's flags.
 */
using UnityEngine;

public class Question65 : QuestionBase {
	private const string COLLISION = "Question65_Collision";


	public Question65() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        GameObject _trigger = GameObject.FindGameObjectWithTag("check_target");
        // The type is resolved from the COLLISION string at run time, so a class with exactly that
        // name must exist.
        _trigger.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer _sprite = _trigger.GetComponent<SpriteRenderer>();
        _sprite.color = m_Color;
    }
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();

        if(!m_GameClear) {
            // Only layer 0 is checked, and only while m_GameClear is false. Once this code sets
            // the flag, it is never cleared here.
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }

    }
    
    
	
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

    public void ColliderStay() {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
    public void ColliderExit() {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
