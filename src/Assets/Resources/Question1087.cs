/*
 * Turns a left-then-right touch sequence into a clear. Two wall hit handlers share captured flags
 * and react only to check_target objects. When such an object reaches the left wall and afterwards
 * the right wall, they tint the fields magenta and mark a judge element clear. The element is
 * registered with the judge manager, and a reset delegate restores white fields and both flags.
 */
using UnityEngine;

/// <summary>
/// 問題の作成：Question1087
/// </summary>
public class Question1087 : QuestionBase
{
    /// <summary>
    /// 　当たり判定用のスクリプトアタッチ命令
    /// </summary>
    private const string COLLISION = "Question1087_Collision";

    public Question1087()
    {
    }

    // Use this for initialization
    protected override void Start()
    {
        //基幹の要素初期化
        base.Start();

        var manager = gameObject.GetComponent<QuestionJudgeManager>();
        var element = QuestionElement.Create(gameObject);

        //色を変更するオブジェクトを格納
        GameObject left_field = GameObject.FindGameObjectWithTag("field_left");
        GameObject right_field = GameObject.FindGameObjectWithTag("field_right");

        var left_wall = GameObject.Find("LeftWall").GetComponent<EventTarget>();
        var right_wall = GameObject.Find("RightWall").GetComponent<EventTarget>();

        // Both hit handlers and the reset delegate capture these locals, so the sequence state
        // lasts across frames after Start returns.
        bool leftFlag = false;
        bool rightFlag = false;

        left_wall.AddOnHitAction((Collider2D collider) => {
            if (!collider.gameObject.tag.Equals("check_target")) return;
            // A left hit counts only before the right side has been reached, so any later left hit
            // changes nothing.
            if (!rightFlag) {
                leftFlag = true;
                left_field.SetColor(new Color(1, 0, 1));
            }
        });

        right_wall.AddOnHitAction((Collider2D collider) => {
            if (!collider.gameObject.tag.Equals("check_target")) return;
            // Order matters: a right hit first finds leftFlag false and is ignored, while left
            // then right sets IsClear on the registered element.
            if (leftFlag) {
                rightFlag = true;
                right_field.SetColor(new Color(1, 0, 1));
                element.IsClear = true;
            }
        });

        manager.AddElement(element);

        RegisterResetDelegate(() => {
            left_field.SetColor(Color.white);
            right_field.SetColor(Color.white);
            leftFlag = false;
            rightFlag = false;
        });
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
