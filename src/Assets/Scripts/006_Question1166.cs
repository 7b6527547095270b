/*
 * Fails the question when any drawn object touches the check_area object. A QuestionElement on
 * check_area starts out clear and is registered with the QuestionJudgeManager. Its hit callback
 * marks it not clear and recolours the collider when the Rigidbody2D found for that collider is on
 * an object tagged draw_root.
 */
using UnityEngine;

/// <summary>
/// 第六問題
/// </summary>
public class Question1166 : QuestionBase
{
	private const string COLLISION = "Question1166_Collision";

    #region Public

    /// <summary>
    /// 初期関数
    /// </summary>
    protected override void Start ()
	{
		base.Start();
        
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

        QuestionElement _element = QuestionElement.Create(GameObject.FindGameObjectWithTag("check_area"));
        // Starting clear means the question passes unless a drawn object hits the area.
        _element.SetDafaultClearState(true);
        _element.AddOnHitAction((Collider2D collider) => {
            Rigidbody2D _body = collider.gameObject.GetRigidbody();
            Debug.Log(_body);
            // Colliders with no Rigidbody2D are skipped.
            if (_body == null) return;
            if (_body.gameObject.tag.Equals("draw_root"))
            {
                // Nothing in this class sets IsClear back to true, so one hit is enough to fail
                // the element.
                _element.IsClear = false;
                // 回答外の色変更
                collider.gameObject.SetColor(new Color(1f, 0f, 1f));
            }
        });
        _manager.AddElement(_element);
    }

    /// <summary>
    /// アップデート関数
    /// </summary>
    protected override void Update ()
	{
        base.Update();
	}

    /// <summary>
    /// クリア条件を調べる
    /// 外部から呼び出すことでチェック
    /// </summary>
    /// <returns>ゲームクリアかtrue/falseで返す</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// 初期状態に戻すときに使用
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
    #endregion
}
