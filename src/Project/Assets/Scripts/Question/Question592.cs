/*
 * Builds an element from every StandStillObject under the quest_item and check_target tags, with
 * the quest_item ones listed first. quest_item elements start clear and check_target ones start
 * not clear. When a piece's body stops being kinematic, the update delegate sets IsClear from its
 * tag, so a released check_target piece becomes clear and a released quest_item piece becomes not
 * clear. The delegate then hides the piece, disables its colliders and makes it kinematic again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question592 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question592_Collision";
    private GameObject[] stayMoveObjParent;
    //===================================================

    public Question592() { }
    protected override void Start()
    {
        // 基底クラスで初期化
        base.Start();

        // InitAll is called once per tag; _list03 copies _list01 and appends _list02 so that one
        // loop covers both groups.
        List<StandStillObject> _list01 = new List<StandStillObject>(StandStillObject.InitAll("quest_item"));
        List<StandStillObject> _list02 = new List<StandStillObject>(StandStillObject.InitAll("check_target"));
        List<StandStillObject> _list03 = new List<StandStillObject>(_list01);
        _list03.AddRange(_list02);

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        for (int i = 0, max = _list03.Count; i < max; i++)
        {
            GameObject _go = _list03[i].gameObject;
            QuestionElement _element = QuestionElement.Create(_go);
            _element.AllDeleteColliderEvents();
            _element.SetDafaultClearState(_element.gameObject.tag.Equals("quest_item"));
            _element.AddOnUpdateDelegate((int pValue) => {
                Rigidbody2D _body = _element.transform.gameObject.GetRigidbody();
                if (!_body.isKinematic)
                {
                    _element.IsClear = _element.transform.gameObject.tag.Equals("check_target");
                    _element.transform.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    Collider2D[] _array = _body.gameObject.GetComponentList<Collider2D>();
                    foreach (Collider2D _col in _array)
                        _col.enabled = false;
                    // The body is set back to kinematic so this handler runs only once per
                    // release.
                    _body.isKinematic = true;

                }
            });

            // The reset re-enables the sprite and the colliders hidden by the update delegate.
            RegisterResetDelegate(() => {
                _element.transform.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                _element.transform.gameObject.GetComponent<Collider2D>().enabled = true;


                Rigidbody2D _body = _element.transform.gameObject.GetRigidbody();

                Collider2D[] _array = _body.gameObject.GetComponentList<Collider2D>();
                foreach (Collider2D _col in _array)
                    _col.enabled = true;
            });

            _manager.AddElement(_element);
        }
    }

    /// <summary>
    /// Does not call base.Update, so the base class's per-frame update is skipped for this
    /// question.
    /// </summary>
    protected override void Update()
    {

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
