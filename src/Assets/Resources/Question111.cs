using UnityEngine;

/// <summary>
/// 問題の作成：Question111
/// </summary>
public class Question111 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question111_Collision";

    public Question111()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();

        //ゴール
        GameObject l_ClearObj = GameObject.FindGameObjectWithTag("clear_target");
        l_ClearObj.AddComponent(System.Type.GetType(COLLISION));

    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// クリア判定
    /// </summary>
    /// <returns>成功ならー＞true</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    // Reset Method
    public override void ResetQuestion()
    {
        //初期化
        base.ResetQuestion();
    }

    //問題の正解条件。スクリプトでフラグが立つ
    public void GameClear(GameObject _collider)
    {
        //色を変更
        SpriteRenderer spriteRenderer = _collider.GetComponent<SpriteRenderer>();
        spriteRenderer.color = m_Color;
        spriteRenderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
