/*
 * Watches the spawned Sphere(Clone) object for trigger hits against objects tagged clear_target.
 * The element is created with the number of clear_target objects found at start, so adding or
 * removing such objects in the scene changes that value. The extra hit action only writes each
 * matching collider's name to the log.
 */
using UnityEngine;

/// <summary>
/// 模範解答作成のための骨組み
/// </summary>
public class Question586 : QuestionBase
{

	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question586_Collision";
	//===================================================


	public Question586() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        GameObject _sphere = GameObject.Find("Sphere(Clone)");

        // Counted once in Start; for example, three clear_target objects give a count of 3.
        int _count = GameObject.FindGameObjectsWithTag("clear_target").Length;
		QuestionElement _element = QuestionElement.Create(_sphere, EventTarget.CollisionType.TRIGGER_ENTER, false, _count);
		_element.SetCompareAttribute(QuestionElement.CompareType.TAG, _sphere.tag, "clear_target");
        _element.AddOnHitAction(delegate (Collider2D collider2D){
            if (collider2D.gameObject.tag == "clear_target")
            {
                Debug.Log("collide:" + collider2D.gameObject.name);
            }
        });

        _manager.AddElement(_element);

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
