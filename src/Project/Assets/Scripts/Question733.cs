/*
 * Makes each quest item stretch vertically to reach a check area above it. Every update it casts a
 * ray straight up from the item and sets the item's y-scale from the gap to the hit point,
 * measured against the distance of the spring joint on the item's parent.
 */
using UnityEngine;

/// <summary>
/// 問題 733
/// ビー玉を入れて放置する
/// </summary>
public class Question733 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question733_Collision";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question733() : base()
	{
	}

	// Use this for initialization
	protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

        GameObject[] buttons = GameObject.FindGameObjectsWithTag("quest_item");
        foreach (GameObject button in buttons)
        {
            EventTarget _t = button.AddComponent<EventTarget>();

            // The item's parent must carry a SpringJoint2D, since every update reads its distance.
            SpringJoint2D _joint = _t.gameObject.transform.parent.gameObject.GetComponent<SpringJoint2D>();
            _t.AddOnUpdateDelegate(delegate (int value) {
                var hits = Physics2D.RaycastAll(_t.gameObject.transform.position, Vector2.up);
                foreach (var hit in hits)
                {
                    if (!hit.collider.gameObject.tag.Equals("check_area")) continue;
                    // バネと線の距離を計算して高さを割り出す。
                    Vector2 point = hit.point;
                    float distance = point.y -_t.gameObject.transform.position.y;
                    // Example: a 2-unit gap with a joint distance of 4 gives 0.5, so the y-scale
                    // becomes 0.575; if several check areas are hit, the last one in the results
                    // sets the scale.
                    float resultRate = distance / _joint.distance;
                    _t.gameObject.transform.localScale = new Vector3(1, resultRate * 1.15f, 1);
                }
            });
        }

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
