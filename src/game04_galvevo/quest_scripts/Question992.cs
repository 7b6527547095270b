/*
 * Each frame, places a shadow object as the mirror image of the body across x = 0. Four named
 * colliders report hits by "clear_target" objects into a shared ordered list of collider indexes.
 * A hit on an index already in the list cuts the list back, except for index 3. When a hit arrives
 * while the list holds four entries, the element clears and a hinge motor starts. Reset delegates
 * toggle each collider, and ResetQuestion empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Question992 : QuestionBase
{

    private const string COLLISION = "Question992_Collision";

    /// <summary>
    /// The rigidbody object of the "clear_target" item. Update reads its transform every frame.
    /// </summary>
    private GameObject mainObject;
    /// <summary>
    /// The object that Update moves to the mirrored pose.
    /// </summary>
    private GameObject shadow;

    /// <summary>
    /// hitted colliders
    /// </summary>
    private List<int> hitted;

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // Both lookups happen in Start, before Update first uses them.
        mainObject = GameObject.FindGameObjectWithTag("clear_target").GetRigidbody().gameObject;
        shadow = GameObject.Find("shadow");

        // QuestionJudgeManager
        QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();

        // Create element
        QuestionElement _element = QuestionElement.Create(gameObject);
        _element.AllDeleteColliderEvents();

        // add element
        manager.AddElement(_element);

        // Colliders
        GameObject[] _colliders = new GameObject[]
        {
            GameObject.Find("collider0"),
            GameObject.Find("collider1"),
            GameObject.Find("collider2"),
            GameObject.Find("collider3")
        };

        // List of hitted
        hitted = new List<int>();

        // TextMesh
        TextMesh _ts = FindObjectOfType<TextMesh>();

        // EventTargets
        for (int i = 0; i < _colliders.Length; i++)
        {
            // The copy is needed because the for variable is shared across iterations. Without it,
            // every delegate would see 4 when it runs.
            int _index = i;
            GameObject _col = _colliders[i];
            EventTarget _ev = _col.AddComponent<EventTarget>();
            _ev.AddOnHitAction(delegate(Collider2D collider)
            {
                GameObject _target = collider.gameObject;
                if (!_target.tag.Equals("clear_target"))
                {
                    return;
                }

                // A repeat hit removes that index and every later entry. Example: with [0,1,2],
                // hitting collider1 cuts the list to [0], and the add below then makes it [0,1].
                if (hitted.IndexOf(_index) > -1 && _index != 3)
                {
                    for (int n = hitted.IndexOf(_index), l = hitted.Count - 1; l >= n; l--)
                    {
                        hitted.RemoveAt(l);
                    }
                }

                // The count is checked before the add. After hits on 0, 1, 2 and 3, one more hit
                // on collider3 clears, because index 3 is never cut back. A repeat hit on 0, 1 or
                // 2 cuts the list instead.
                if (hitted.Count == _colliders.Length)
                {
                    _element.IsClear = true;

                    // OnClear
                    HingeJoint2D _joint = FindObjectOfType<HingeJoint2D>();
                    JointMotor2D _motor = _joint.motor;
                    // Turns on the first HingeJoint2D found in the scene at motor speed 200. The
                    // motor struct is copied, changed and assigned back.
                    _motor.motorSpeed = 200;
                    _joint.useMotor = true;
                    _joint.motor = _motor;
                }

                hitted.Add(_index);
            }, delegate(Collider2D collider)
            {
                GameObject _target = collider.gameObject;
                if (!_target.tag.Equals("clear_target"))
                {
                    return;
                }
            });

            // AddReset
            RegisterResetDelegate(delegate()
            {
                // Disables and then re-enables the collider on each reset.
                Collider2D _c = _ev.gameObject.GetComponent<Collider2D>();
                _c.enabled = false;
                _c.enabled = true;
            });
        }
	}

	/// <summary>
	/// 更新時の処理を記述する
	/// </summary>
	protected override void Update()
	{
		base.Update();
        
        // Negates z and x to mirror the pose. Example: body at x 2 with z 30° gives a shadow at x
        // -2 with z -30°.
        Vector3 _rotation = mainObject.transform.eulerAngles;
        _rotation.z = _rotation.z * -1;

        Vector2 _position = mainObject.transform.position;
        _position.x = _position.x * -1;

        shadow.transform.eulerAngles = _rotation;
        shadow.transform.position = _position;
	}

	/// <summary>
	/// クリア判定をチェックする
	/// IN: 引数なし
	/// OUT: クリア(true) or クリアじゃない(false)
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// QuestionManagerScript.ResetQuestion()をオーバーライドしたもの
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();

        // Empties the hit sequence so a new attempt starts again from zero.
        hitted.Clear();
	}
}
