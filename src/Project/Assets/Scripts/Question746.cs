/*
 * Sets up a trap that is released when the quest item comes down onto the tagged target. The hit
 * handler acts only on the target and only while the item's vertical velocity is negative. It
 * straightens the target, hides its sprite and collider, and shows the sibling named "out", and
 * the reset delegate reverses those three changes.
 */
using UnityEngine;

/// <summary>
/// 問題 746
/// トラップ解除
/// </summary>
public class Question746 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question746_Collision";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question746() : base()
	{
	}

    // Use this for initialization
    protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

        GameObject pressser = GameObject.FindGameObjectWithTag("quest_item");
        EventTarget  _t = pressser.AddComponent<EventTarget>();
        _t.AddOnHitAction(delegate (Collider2D collider) {
            GameObject col = collider.gameObject;
            GameObject outOfTrapObj;
            Debug.Log(pressser.GetRigidbody().velocity.y);

            if (!col.tag.Equals("check_target")) return;
            // Zero or upward velocity, such as resting or moving up, does not trigger the trap.
            if (pressser.GetRigidbody().velocity.y >= 0) return;
            col.GetRigidbody().gameObject.transform.eulerAngles = Vector3.zero;
            outOfTrapObj= col.transform.parent.FindChild("out").gameObject; // col = Owner, col's parent = TrapLever`s parent
            col.GetComponent<SpriteRenderer>().enabled = false;
            col.GetComponent<Collider2D>().enabled = false;
            outOfTrapObj.SetActive(true);
        });

        RegisterResetDelegate(delegate () {
            // The target is found again by tag; it stays active after the hit, since only its
            // renderer and collider were disabled.
            GameObject owner = GameObject.FindGameObjectWithTag("check_target");
            owner.GetComponent<SpriteRenderer>().enabled = true;
            owner.GetComponent<Collider2D>().enabled = true;
            owner.transform.parent.FindChild("out").gameObject.SetActive(false);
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
