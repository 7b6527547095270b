/*
 * Tints the check_area sprite with the question's m_Color at start, then adds the component named
 * by COLLISION, resolved from its name at run time, to the clear_target object that judges
 * clearing. CheckClear reports m_GameClear.
 */
using UnityEngine;

public class Question90 : QuestionBase {

    private const string COLLISION = "Question90_Collision";

    public Question90() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        // 判定エリアのSpriteを取得して処理を加える
        GameObject check = GameObject.FindGameObjectWithTag( "check_area" );
        SpriteRenderer checkSprite = check.GetComponent<SpriteRenderer>();
        checkSprite.color = m_Color;

        // クリア判定用
        GameObject clearArea = GameObject.FindGameObjectWithTag( "clear_target" );
        clearArea.AddComponent( System.Type.GetType( COLLISION ) );
    }
	
	// Update is called once per frame
	protected override void Update () {
        base.Update();
	}

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
