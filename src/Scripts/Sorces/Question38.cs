using UnityEngine;

public class Question38 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question38_Collision";

    /// <summary>
    /// Start 함수는 씬이 시작할 때 가장 먼저 호출되는 함수입니다.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        GameObject a_target = GameObject.FindGameObjectWithTag("check_area");
        a_target.AddComponent(System.Type.GetType(COLLISION));

        a_target = GameObject.FindGameObjectWithTag("check_target");
        // 흰색으로 표시할 것
        SpriteRenderer renderer = a_target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
    }

	/// <summary>
	/// Update 함수는 매프레임 호출되어 업데이트 합니다.
	/// </summary>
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

    public void GameClear(GameObject _collider)
    {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

        renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
