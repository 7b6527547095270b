/*
 * Turns gravity toward the top right and attaches a component to every TARGET-tagged object,
 * resolving its type from the COLLISION name. None of these objects are tinted at start. GameClear
 * recolors the object it is given, raises its sorting order to 3 and sets m_GameClear.
 */
using UnityEngine;

/// <summary>
/// Question179
/// 
/// [遊び方]
/// 右上に重力がかかっている状態でボールを赤ワクに入れて引っ掛けて黒板のゴールに入れたらクリアの問題
/// </summary>
public class Question179 : QuestionBase
{

    private const string COLLISION = "Question179_Collision";

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.TOP_RIGHT);

        base.Start();

        GameObject[] targets = GameObject.FindGameObjectsWithTag(TARGET);
        // FindGameObjectsWithTag returns an empty array when nothing matches, so with no TARGET
        // objects the loop adds nothing.
        for (int i = 0, len = targets.Length; i < len; i++) {
            targets[i].AddComponent(System.Type.GetType(COLLISION));
        }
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
    }

    public void GameClear(GameObject _collider)
    {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

        renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
