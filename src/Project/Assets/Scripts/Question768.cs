/*
 * Clears the puzzle once every tagged target reports that it has shriveled. Each time it runs, an
 * update delegate on this object's judge element counts the targets whose ShrivelObject says
 * IsShriveled, and it sets IsClear when that count equals the number of targets.
 */
using UnityEngine;

/// <summary>
/// 問題 768 [7-e-1]
/// 
/// </summary>
public class Question768 : QuestionBase
{
	// 使用クラス名
	private const string COLLISION = "Question768_Collision";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question768() : base()
	{

	}

	// Use this for initialization
	protected override void Start ()
	{
		// 継承元の初期化を呼ぶ
		base.Start ();
        // 当たり判定の取得
        QuestionJudgeManager judge = QuestionJudgeManager.Create();
        QuestionElement q_element = QuestionElement.Create(gameObject);
        q_element.AllDeleteColliderEvents();
        q_element.AddOnUpdateDelegate(delegate (int value) {
            int shrinkCounter = 0;
            GameObject[] targets = GameObject.FindGameObjectsWithTag("check_target");
            foreach (GameObject obj in targets)
            {
                // Every target must carry a ShrivelObject, since the result is used without a null
                // check.
                ShrivelObject shrivel = obj.GetComponent<ShrivelObject>();
                if (shrivel.IsShriveled)
                {
                    shrinkCounter++;
                }
            }
            // With no targets, 0 equals 0 and the element is marked clear; once set, IsClear is
            // never set back to false here.
            if (shrinkCounter == targets.Length)
            {
                q_element.IsClear = true;
            }
        });
        judge.AddElement(q_element);
    }

	// Update is called once per frame
	protected override void Update ()
	{
		// 継承元のアップデートを呼ぶ
		base.Update ();
    }

	/// <summary>
	/// クリア状態を取得する
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// </summary>
	public override void ResetQuestion()
	{
		// 継承元のリセットを通す
		base.ResetQuestion();
    }
}
