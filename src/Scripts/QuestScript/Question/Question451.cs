/*
 * Turns a dish into a breakable judge element. Hitting anything not tagged quest_item while the
 * dish or the other body moves fast enough shatters it. Touching field_bottom while unbroken marks
 * it clear. Breaking swaps the dish body for per-piece bodies with random pushes. Reset delegates
 * registered in Start undo this, sharing _broken, _body and the saved position and mass through
 * the closures.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Question451 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question451_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);

        // 違うアイテム同士が接触したら割る
        GameObject _dish = GameObject.FindGameObjectWithTag("check_target");
        Rigidbody2D _body = ExtendUtil.GetRigidbody(_dish);
        // _root is the object owning the returned body; reset re-adds a Rigidbody2D there after
        // BreakDish destroys it.
        GameObject _root = _body.gameObject;
        Vector3 _rootPositionLog = _dish.transform.position;
        float _mass = _body.mass;
        bool _broken = false;
        QuestionElement _dishElement = QuestionElement.Create(_dish);
        GameObject _dishBackground = _dishElement.transform.FindChild("parts_osara_bg").gameObject;
        SpriteRenderer _dishBackgroundSprite = _dishBackground.GetComponent<SpriteRenderer>();
        _dishElement.AllDeleteColliderEvents();
        _dishElement.AddOnHitAction((Collider2D pCollider) => {
            Debug.Log(pCollider.gameObject.tag);
            int id = pCollider.gameObject.GetInstanceID();
            var subject = ExtendUtil.GetRigidbody(pCollider.gameObject);
            if (!pCollider.gameObject.tag.Equals("quest_item") && !_broken) {
                // Fast means either axis speed is at least 5; for example, velocity (4, -6) counts
                // as fast.
                bool _dishFast = Mathf.Abs(_body.velocity.x) >= 5.0f || Mathf.Abs(_body.velocity.y) >= 5.0f;
                bool _otherHitHard = false;
                if (subject) {
                    Vector2 _velocity = subject.velocity;
                    float weight = subject.mass;
                    // Mass appears on both sides, so this reduces to either axis speed of the
                    // other body being at least 3; for example, (0, 3.2) breaks the dish. When no
                    // body is found, this stays false.
                    _otherHitHard = Mathf.Abs(_velocity.x) * weight >= weight * 3.0f || Mathf.Abs(_velocity.y) * weight >= weight * 3.0f;
                }
                if (_dishFast || _otherHitHard) {
                    _broken = true;
                    _dishBackgroundSprite.enabled = false;
                    BreakDish(_dish);
                    // Clear is dropped on break. Since _broken stays true, the field_bottom check
                    // below cannot set clear again until reset.
                    _dishElement.IsClear = false;
                }
            }
            // This runs after the break check, so a fast landing on field_bottom breaks the dish
            // in the same hit and leaves it not clear.
            if (pCollider.gameObject.tag.Equals("field_bottom") && !_broken) {
                _dishElement.IsClear = true;
            }
        }, pCollider => {
            // Leaving field_bottom withdraws a clear that was already granted.
            if (pCollider.gameObject.tag.Equals("field_bottom") && _dishElement.IsClear) {
                _dishElement.IsClear = false;
            }
        });
        _manager.AddElement(_dishElement);
        
        // Piece positions are keyed by child name, so two children sharing a name would make Add
        // throw.
        Dictionary<string, Vector3> _partsPosition = new Dictionary<string, Vector3>();
        for(int i = 0; i < _dish.transform.childCount; ++i) {
            GameObject _child = _dish.transform.GetChild(i).gameObject;
            _partsPosition.Add(_child.name, _child.transform.localPosition);
            // One delegate per child removes any Rigidbody2D added by BreakDish and restores the
            // saved local position with zero rotation.
            RegisterResetDelegate(()=> {
                Rigidbody2D _rigidBody = _child.GetComponent<Rigidbody2D>();
                if (_rigidBody) {
                    Destroy(_rigidBody);
                }
                _child.transform.localPosition = _partsPosition[_child.name];
                _child.transform.localEulerAngles = Vector3.zero;
            });
        }

        RegisterResetDelegate(() => {

            _dishBackgroundSprite.enabled = true;
            _dish.transform.position = _rootPositionLog;
            _dish.transform.eulerAngles = Vector3.zero;
            // After a break the root has no body. A new one is added with the saved mass, and
            // _body is repointed to it because the hit callback reads it.
            if (_root.GetComponent<Rigidbody2D>() == null) {
                _body = _root.AddComponent<Rigidbody2D>();
                _body.mass = _mass;
            }
            else {
                _body.velocity = Vector3.zero;
                _body.angularVelocity = 0.0f;
                // Otherwise the existing body is stopped and put to sleep so it carries no motion
                // from before the reset.
                _body.Sleep();
                _body.isKinematic = false;
            }
            _broken = false;
        });
    }

    /// <summary>
    /// 壊したときの処理
    /// </summary>
    /// <param name="pDish"> 壊される物 </param>
    private void BreakDish(GameObject pDish) {
        Rigidbody2D _rigid = ExtendUtil.GetRigidbody(pDish);
        // The whole-dish body goes first so each piece can move on its own body; children without
        // a Collider2D get no body.
        Destroy(_rigid);
        for (int i = 0; i < pDish.transform.childCount; ++i) {
            GameObject _child = pDish.transform.GetChild(i).gameObject;
            if (_child.GetComponent<Collider2D>()) {
                Rigidbody2D _rigidBody = _child.AddComponent<Rigidbody2D>();
                _rigidBody.mass = 5.0f;
                // The magnitude is random between 500 and 1000. Random.Range(0, 2) returns 0 or 1
                // and picks the sign. The same value goes on x and y, so -700 pushes a piece along
                // (-700, -700).
                float _force = UnityEngine.Random.Range(500.0f, 1000.0f) * (UnityEngine.Random.Range(0, 2) % 2 != 0 ? 1 : -1);
                _rigidBody.AddForce(new Vector2(_force, _force));
            }
        }
    }

    protected override void Update() {

        base.Update();
    }

    public override bool CheckClear() {

        return m_GameClear;
    }

    public override void ResetQuestion() {

        base.ResetQuestion();
    }
}
