/*
 * Turns gravity to the right, then attaches a Question174_Collision to the CHECKER-tagged object,
 * resolving its type by name, and keeps a reference to it. ResetQuestion whitens every TARGET
 * sprite and calls Reset on the kept component, so the check starts over.
 */
using UnityEngine;

/// <summary>
/// Question174
/// 
/// [遊び方]
/// 重力が右方向に向いている状態でボールをゴールに落として棒に固定して赤枠の中に入れて色つきの棒を塗ってクリアの問題
/// </summary>
public class Question174 : QuestionBase
{

    private const string COLLISION = "Question174_Collision";

	private Question174_Collision m_QuestionScript;

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.RIGHT);

        base.Start();

		GameObject target = GameObject.FindGameObjectWithTag (CHECKER);
		// The cast throws if the added component is not a Question174_Collision. The reference is
		// kept because ResetQuestion needs it.
		m_QuestionScript = (Question174_Collision)target.AddComponent (System.Type.GetType (COLLISION));
    }
	
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();

        GameObject[] targets = GameObject.FindGameObjectsWithTag(TARGET);
        // This whitens every TARGET object, not only one, after the base reset.
        foreach(GameObject obj in targets) {
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            renderer.color = Color.white;
        }

		m_QuestionScript.Reset ();
    }
}
