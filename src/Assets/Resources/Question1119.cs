using UnityEngine;
using System.Collections;

/// <summary>
/// 問題の作成：Question1119
/// </summary>
public class Question1119 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question1119_Collision";

    public Question1119()
    { }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();

        var manager = gameObject.GetComponent<QuestionJudgeManager>();
        manager.RegisterOnGameClearDelegate(() => {
            StartCoroutine(CrearAction(manager));
        });
    }

    /// <summary>
    /// ストーリー用演出
    /// </summary>
    private IEnumerator CrearAction(QuestionJudgeManager manager)
    {
        SetIsReceiveInput(false);

        manager.PreventGameClear();
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("ObjectRoot").SetActive(false);

        SetIsReceiveInput(true);
        manager.GameClear();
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
}
