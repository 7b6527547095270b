/*
 * Attaches the component named by COLLISION to the clear_target object. It exposes GameClear for
 * that clearing path to call, which marks the hit object visually and sets m_GameClear.
 */
using UnityEngine;

public class Question915 : QuestionBase {

    private const string COLLISION = "Question915_Collision";

    public Question915() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        // クリア判定用
        GameObject clearArea = GameObject.FindGameObjectWithTag("clear_target");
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

    /// <summary>
    /// Paints the given object's sprite with m_Color and moves it to sorting order 3 so it draws
    /// above lower-ordered sprites. It then latches m_GameClear, which CheckClear reports.
    /// </summary>
    public void GameClear( GameObject _collider )
    {
        SpriteRenderer _renderer = _collider.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;
        _renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
