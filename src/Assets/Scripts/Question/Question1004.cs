/*
 * Ends the question with a short flight animation once an object tagged check_target reaches the
 * goal. Start builds a judge manager with a single element on the clear_target object. When that
 * element clears, a collider-free copy of the hawk animation object replaces the original and
 * flies to the goal; only then is the artisan sprite tinted, input restored and GameClear called.
 * The manager's own clear callback switches input off and holds back its clear. The reset delegate
 * undoes the swap and the tint.
 */
using UnityEngine;

public class Question1004 : QuestionBase
{
    private const string COLLISION = "Question1004_Collision";
    private GameObject m_OriginalAnimObj;
    private GameObject dummyHawk;
    private Rigidbody2D m_rdby2dAnimObj;
    private QuestionJudgeManager m_Manager;

    protected override void Start()
    {
        base.Start();
        m_Manager = QuestionJudgeManager.Create();
        var _goal = GameObject.FindGameObjectWithTag("clear_target");
        var _manSprite = GameObject.Find("parts_apppass_hawkArtisan").GetComponent<SpriteRenderer>();
        m_OriginalAnimObj = GameObject.Find("HawkAnimTrans");
        // The rigidbody sits on the animation object's parent. It is made kinematic during the
        // clear animation and dynamic again on reset.
        m_rdby2dAnimObj = m_OriginalAnimObj.transform.parent.gameObject.GetComponent<Rigidbody2D>();

        var _el = QuestionElement.Create(_goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _el.SetCompareAttribute(
            QuestionElement.CompareType.TAG,
            _goal.tag,
            "check_target");
        m_Manager.AddElement(_el);

        _el.AddOnClearAction(delegate (GameObject go)
        {
            // _originalAnimObjの位置情報を取得する
            var _pos = m_OriginalAnimObj.transform.position;
            // _originalAnimObjの回転情報を取得する
            var _rot = m_OriginalAnimObj.transform.parent.rotation.eulerAngles;

            // Position and rotation are read before the original is hidden. Rotation comes from
            // the parent, because that is where the physics body turns.
            dummyHawk = (GameObject)Instantiate(m_OriginalAnimObj);
            m_OriginalAnimObj.SetActive(false);

            //AnimationNodeコンポーネントを使用し、コルーチンの重複を防ぐ
            m_rdby2dAnimObj.isKinematic = true;
            PrepareAnim(dummyHawk, _pos, _rot);
            var _anim = dummyHawk.GetComponent<AnimationNode>();
            // The copy reaches the goal in 0.3 seconds, and only then are input restored and the
            // game cleared, so GameClear waits for the animation.
            _anim.AnimatePosition(_goal.transform.position, 0.3f, () =>
            {
                _manSprite.color = new Color(1, 0, 1, 1);
                SetIsReceiveInput(true);
                GameClear();

            });
            _anim.AnimateRotation(_goal.transform.rotation.eulerAngles, 0.1f, () => { });
        });

        RegisterResetDelegate(() =>
        {
            _manSprite.color = new Color(1, 1, 1, 1);
            // isNull relies on Unity's overloaded null check, which also treats a destroyed object
            // as null. A second reset therefore skips the already destroyed copy.
            if (!isNull(m_OriginalAnimObj))
            {
                m_OriginalAnimObj.SetActive(true);
                m_rdby2dAnimObj.isKinematic = false;
            }

            if (!isNull(dummyHawk)) Destroy(dummyHawk);
        });

        m_Manager.RegisterOnGameClearDelegate(() =>
        {
            SetIsReceiveInput(false);
            m_Manager.PreventGameClear();
        });
    }

    private void PrepareAnim(GameObject go, Vector3 setPos, Vector3 setRot)
    {
        // The copy is reparented under the manager before its world position and rotation are set,
        // so it keeps the original's placement. Its colliders are disabled so it cannot touch the
        // goal or other bodies again.
        go.transform.parent = m_Manager.gameObject.transform;
        disableCollider2D(go);
        go.transform.position = setPos;
        go.transform.eulerAngles = setRot;
    }

    private bool isNull(GameObject go)
    {
        if (go == null) return true;
        return false;
    }

    /// <summary>
    /// Disables every Collider2D on the object and on all its descendants, depth-first.
    /// </summary>
    private void disableCollider2D(GameObject go)
    {
        if (HasCollider2D(go))
        {
            var _col2ds = go.GetComponents<Collider2D>();
            foreach (Collider2D _col2d in _col2ds)
            {
                _col2d.enabled = false;
            }
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            disableCollider2D(go.transform.GetChild(i).gameObject);
        }
    }

    private bool HasCollider2D(GameObject go)
    {
        if (go.GetComponent<Collider2D>() != null) return true;
        return false;
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
