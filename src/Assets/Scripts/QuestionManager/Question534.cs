/*
 * Gives each object tagged clear_target an element with its field collider events removed, and
 * counts the distinct check_target objects touching it by instance ID. A new contact makes the
 * element not clear, and it turns clear again only when its last contact leaves. Each element has
 * its own counter and list, captured by its hit lambdas, and a reset delegate empties them.
 */
using UnityEngine;

public class Question534 : QuestionBase {

    private const string COLLISION = "Question534_Collision";

    public Question534()
    {

    }

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        GameObject[] _targets = GameObject.FindGameObjectsWithTag("clear_target");
        for (int i = 0; i < _targets.Length; i++)
        {

            int _counter = 0;
            var _hitted = new System.Collections.Generic.List<int>();
            QuestionElement _element = QuestionElement.Create(_targets[i]);
            _element.AllDeleteColliderEvents();
            _element.AddOnHitAction((Collider2D pCollider) =>
            {
                GameObject _gameObject = pCollider.gameObject;
                int _id = _gameObject.GetInstanceID();
                // The ID list stops a repeated enter from raising the count and an unmatched exit
                // from lowering it; for example, enter A, enter A, exit A gives counts 1, 1, 0.
                if (_hitted.IndexOf(_id) == -1 && _gameObject.gameObject.tag.Equals("check_target"))
                {
                    _hitted.Add(_id);
                    _counter += 1;
                    if (_element.IsClear) _element.IsClear = false;
                }
            }, (Collider2D pCollider) =>
            {
                GameObject _gameObject = pCollider.gameObject;
                int _id = _gameObject.GetInstanceID();
                if (_hitted.IndexOf(_id) > -1 && _gameObject.gameObject.tag.Equals("check_target"))
                {
                    _hitted.Remove(_id);
                    _counter -= 1;
                    if (!_element.IsClear && _counter == 0) _element.IsClear = true;
                }
            });

            RegisterResetDelegate(() =>
            {
                _hitted.Clear();
                _counter = 0;
                // Re-enabling the collider lets existing overlaps report again as fresh enters,
                // which rebuilds the counter after it was zeroed.
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
            });
            _manager.AddElement(_element);
        }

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
