/*
 * Plays a short finishing animation when something tagged check_target enters the clear_target
 * trigger, then clears. The single judged element's clear action copies the AnimTrans object as a
 * collider-free dummy, hides the original, freezes its parent body and moves the dummy to the
 * goal. When that move ends, the man sprite turns magenta, input returns and GameClear runs. The
 * manager's clear callback switches input off and holds back its own clear. The reset delegate
 * restores the original, frees its body, destroys the dummy and whitens the sprite.
 */
using UnityEngine;

/// <summary>
/// [check_target]が、[clear_target]に触れたらば、クリア
/// </summary>
public class Question1009 : QuestionBase
{
    private const string COLLISION = "Question1009_Collision";
    private GameObject m_OriginalAnimObj;
    private Rigidbody2D m_rgdby2dOriAnim;
    private GameObject m_dummyAnimObj;
    private QuestionJudgeManager m_Manager;

    protected override void Start()
    {
        base.Start();
        m_Manager = QuestionJudgeManager.Create();
        var _goal = GameObject.FindGameObjectWithTag("clear_target");
        var _manSprite = GameObject.Find("parts_apppass_denpaGetMan").GetComponent<SpriteRenderer>();
        m_OriginalAnimObj = GameObject.Find("AnimTrans");
        m_rgdby2dOriAnim = m_OriginalAnimObj.transform.parent.gameObject.GetComponent<Rigidbody2D>();

        var _el = QuestionElement.Create(_goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _el.SetCompareAttribute(
            QuestionElement.CompareType.TAG,
            _goal.tag,
            "check_target");
        m_Manager.AddElement(_el);

        _el.AddOnClearAction(delegate (GameObject go)
        {
            // Captured before the original is hidden. Rotation comes from the parent, which
            // carries the Rigidbody2D.
            var _animObjPos = m_OriginalAnimObj.transform.position;
            var _animObjRotation = m_OriginalAnimObj.transform.parent.rotation.eulerAngles;

            //生成されるオブジェクトは、演出用のダミーです。
            m_dummyAnimObj = (GameObject)Instantiate(m_OriginalAnimObj);
            PrepareAnim(m_dummyAnimObj, _animObjPos, _animObjRotation);

            AnimationNode _anim = m_dummyAnimObj.GetComponent<AnimationNode>();
            m_OriginalAnimObj.SetActive(false);
            m_rgdby2dOriAnim.isKinematic = true;

            // Input and GameClear wait for the 0.5 second move to finish. Meanwhile the dummy also
            // turns to a z angle of 124 degrees over 0.3 seconds.
            _anim.AnimatePosition(_goal.transform.position, 0.5f, () =>
            {
                _manSprite.color = new Color(1, 0, 1, 1);
                SetIsReceiveInput(true);
                GameClear();
            });

            _anim.AnimateRotation(new Vector3(0, 0, 124f), 0.3f, () => { });

        });

        RegisterResetDelegate(() =>
        {
            //ダミーを削除し、オブジェクトを可視化する
            m_OriginalAnimObj.SetActive(true);
            m_OriginalAnimObj.transform.parent.GetComponent<Rigidbody2D>().isKinematic = false;

            m_rgdby2dOriAnim.isKinematic = false;

            // The dummy exists only after a clear, so it is destroyed only when present.
            if (m_dummyAnimObj != null) Destroy(m_dummyAnimObj);

            _manSprite.color = new Color(1, 1, 1, 1);
        });

        m_Manager.RegisterOnGameClearDelegate(() =>
        {
            SetIsReceiveInput(false);
            m_Manager.PreventGameClear();
        });
    }

    private void PrepareAnim(GameObject go, Vector3 setPos, Vector3 setRot)
    {
        // The dummy is reparented under the manager before it is placed, so it keeps the
        // original's world position and rotation. Its colliders are switched off so it cannot
        // trigger the goal again.
        go.transform.parent = m_Manager.gameObject.transform;
        disableCollider2D(go);
        go.transform.position = setPos;
        go.transform.eulerAngles = setRot;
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
