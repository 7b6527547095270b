/*
 * Pairs colliders by tag: each pass reads Collider_i and Collider_(i+1) and makes the second one's
 * element match the first one's tag. The manager then counts clear elements through
 * SetClearCount(true).
 */
using UnityEngine;

public class Question591 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question591_Collision";
    //===================================================

    public Question591() { }
    protected override void Start()
    {
        // 基底クラスで初期化
        base.Start();

        // 判定執行クラスのインスタンス生成
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        // i is advanced in the body as well as in the header, so the pairs are 0-1, 2-3, 4-5 and
        // 6-7: four elements, each created on the odd-numbered collider.
        for (int i = 0, max = 8; i < max;i++) {
			GameObject this_go = GameObject.Find("Collider_" + i);
			GameObject next_go = GameObject.Find("Collider_" + (++i));
            QuestionElement _element =QuestionElement.Create(next_go, EventTarget.CollisionType.TRIGGER_ENTER, true);
            //一つ目のジェスチャーを対象にチェックを挿入
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, next_go.tag, this_go.tag);
            _manager.AddElement(_element);
        }

        // クリアの個数で判定したいときは使用
        _manager.SetClearCount(true); 
	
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
