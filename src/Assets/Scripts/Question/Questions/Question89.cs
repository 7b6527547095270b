/*
 * Sets the question up at start by tinting the check_area sprite with m_Color and attaching a
 * collision component to the clear_target object. Clearing is reported straight from m_GameClear.
 */
using UnityEngine;

public class Question89 : QuestionBase {

    private const string COLLISION = "Question89_Collision";

    public Question89() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        // 判定エリアのスプライトを取得して色を塗る
        GameObject check = GameObject.FindGameObjectWithTag( "check_area" );
        SpriteRenderer checkSprite = check.GetComponent<SpriteRenderer>();
        checkSprite.color = m_Color;

        GameObject clearArea = GameObject.FindGameObjectWithTag( "clear_target" );
        // The component type is looked up from the COLLISION string at run time, so a class with
        // exactly that name must be loadable by System.Type.GetType.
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
