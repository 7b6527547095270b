using UnityEngine;

/// <summary>
/// 問題の作成：Question11
/// </summary>
public class Question11 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question11_Collision";

    public Question11()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();

        //目標物にスクリプト格納
        GameObject l_CheckObj = GameObject.FindGameObjectWithTag("check_target");
        l_CheckObj.AddComponent(System.Type.GetType(COLLISION));

        //色を変更
        SpriteRenderer l_SpriteRenderer = l_CheckObj.GetComponent<SpriteRenderer>();
        l_SpriteRenderer.color = m_Color;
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
