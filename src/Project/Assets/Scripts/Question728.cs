/*
 * Sets up a puzzle that is judged by how many tagged circles are counted at the clear target. Each
 * circle gets a hit handler that freezes and parks both circles of any circle-on-circle collision.
 * The clear target gets two handlers that share a count and a list of instance IDs, and the
 * element is clear exactly while the count is one.
 */
using UnityEngine;

/// <summary>
/// 問題 728
/// 丸を全部倒す。
/// </summary>
public class Question728 : QuestionBase
{
	// 使用クラス名
	private const string COLLISION = "Question728_Collision";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question728( ) : base( )
	{

	}

	// Use this for initialization
	protected override void Start ()
	{
		// 継承元の初期化を呼ぶ
		base.Start ();
        QuestionJudgeManager judge = QuestionJudgeManager.Create();
        judge.SetClearCount(true);
        QuestionElement q_element = QuestionElement.Create(gameObject);
        q_element.AllDeleteColliderEvents();
        judge.AddElement(q_element);
        // Holds the IDs the second handler has counted down; the first handler counts back up only
        // IDs listed here.
        System.Collections.Generic.List<int> exitColliders = new System.Collections.Generic.List<int>();
        GameObject[] circles = GameObject.FindGameObjectsWithTag("check_target");
        // Example with three circles: two pass the second handler, so the count goes 3 to 2 to 1
        // and IsClear turns true; one listed circle then passes the first handler, 1 to 2, and
        // IsClear turns false.
        int colLength = circles.Length;
        foreach (GameObject obj in circles) {
            EventTarget ev = obj.AddComponent<EventTarget>();
            ev.AllDeleteColliderEvents();
            ev.AddOnHitAction(delegate(Collision2D collision) {
                GameObject col = collision.collider.gameObject;
                // Both circles' handlers may fire for one collision, and each sets the same
                // values.
                if (!col.tag.Equals("check_target")) return;
                ExtendUtil.GetRigidbody(ev.gameObject).isKinematic = true;
                ExtendUtil.GetRigidbody(col.gameObject).isKinematic = true;
                // Moving both circles to (999, 999) while kinematic takes them out of play without
                // destroying them.
                ExtendUtil.GetRigidbody(ev.gameObject).transform.position = new Vector3(999, 999, 0);
                ExtendUtil.GetRigidbody(col.gameObject).transform.position = new Vector3(999, 999,0);
            });
            this.RegisterResetDelegate(() => ExtendUtil.GetRigidbody(ev.gameObject).isKinematic = true);
        }
        EventTarget clearTarget = GameObject.FindGameObjectWithTag("clear_target").AddComponent<EventTarget>();
        clearTarget.AddOnHitAction( delegate (Collider2D collider) {
            int instanceId = collider.gameObject.GetInstanceID();
            if (exitColliders.IndexOf(instanceId) == -1)
            {
                return;
            }
            q_element.IsClear = (++colLength == 1 );
            exitColliders.Remove(instanceId);
        }, delegate(Collider2D collider) {
            if (!collider.tag.Equals("check_target")) return;
            q_element.IsClear =  (--colLength == 1);
            exitColliders.Add(collider.gameObject.GetInstanceID());
        });
        // Restores the starting count and empties the list for the next attempt.
        this.RegisterResetDelegate(delegate () {
            colLength = circles.Length;
            exitColliders.Clear();
        });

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
