/*
 * Chains objects named by numbers: each element sits on the object named i and matches by name
 * against the object named i+1. The manager counts clears through SetClearCount(true).
 */
using UnityEngine;

public class Question597 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question597_Collision";
    //===================================================

    public Question597() { }
    protected override void Start()
    {
        // 基底クラスで初期化
        base.Start();

        // 判定執行クラスのインスタンス生成
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

		_manager.SetClearCount(true);
		// i also advances in the body, so the pairs are 0-1, 2-3, 4-5, 6-7 and 8-9: five elements.
		for (int i = 0,max = 10; i < max; i++) {
			GameObject before = GameObject.Find (i.ToString ());
			GameObject after = GameObject.Find ((++i).ToString ());
			QuestionElement _element = QuestionElement.Create(before,EventTarget.CollisionType.TRIGGER_ENTER,true);
			_element.SetCompareAttribute(QuestionElement.CompareType.NAME, before.name, after.name); 
			_manager.AddElement(_element);
			RegisterResetDelegate(()=>{
				Collider2D _col =_element.GetComponent<Collider2D>();
				// Each element's collider is turned off and back on within the same reset.
				_col.enabled = false;
				_col.enabled = true;
			});
		}
    }
    protected override void Update()
    {
        // 基底クラスで更新をする
        base.Update();
    }

    /// <summary>
    /// クリア判定をここで記述
    /// </summary>
    /// <returns>もし、クリアならばtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// クエスチョンリセット
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
