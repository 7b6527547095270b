/*
 * Builds a physics question around four tagged objects, with a hit action on three of them. A ball
 * tagged check_target that touches the quest_item object is launched upward. If it touches
 * left_check_target, it is hidden. If it reaches right_check_target, that object blows up, pushes
 * every question_root object outward and removes the three field objects. A registered reset
 * delegate and OnDisable bring the fields back.
 */
using UnityEngine;

public class Question895 : QuestionBase {

    private const string COLLISION = "Question895_Collision";

    /// <summary>
    /// The three field objects are found once in Start and kept so the hit action, the reset
    /// delegate and OnDisable can all toggle the same instances.
    /// </summary>
    private GameObject fieldLeft;
    private GameObject fieldRight;
    private GameObject fieldBottom;

    public Question895() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        GameObject _man = GameObject.FindGameObjectWithTag("quest_item");
        GameObject _clearTarget = GameObject.FindGameObjectWithTag("left_check_target");
        GameObject _bigBall = GameObject.FindGameObjectWithTag("right_check_target");
        GameObject _ball = GameObject.FindGameObjectWithTag("check_target");

        fieldLeft = GameObject.FindGameObjectWithTag("field_left");
        fieldRight = GameObject.FindGameObjectWithTag("field_right");
        fieldBottom = GameObject.FindGameObjectWithTag("field_bottom");

        // Each hit lambda captures this local and returns early while it is true.
        bool _isExploded = false;

        _clearTarget.AddComponent<EventTarget>().AddOnHitAction((Collision2D collision) => {
            GameObject _object = collision.collider.gameObject;
            if (!_object.tag.Equals("check_target") || _isExploded) return;
            _object.SetObjectActive(false);
        });

        // Calls IgnoreChildlenCollisions with the ball before pushing the hitting object up by 800
        // units on y. The reset delegate calls it again with false.
        _man.AddComponent<EventTarget>().AddOnHitAction((Collision2D collision) => {
            GameObject _object = collision.collider.gameObject;
            if (!_object.tag.Equals("check_target") || _isExploded) return;
            Debug.Log("ININININININI");
            _man.IgnoreChildlenCollisions(_ball);
            _object.GetRigidbody().AddForce(new Vector2(0, 800));
        });

        _bigBall.AddComponent<EventTarget>().AddOnHitAction((Collision2D collision) => {
            GameObject _object = collision.collider.gameObject;
            if (!_object.tag.Equals("check_target") || _isExploded) return;
            // The collider is disabled first so the same ball can't trigger this blast again while
            // the scale and color animations run for 0.2 seconds. Making the body kinematic keeps
            // the enlarged object from being moved by physics.
            _bigBall.GetComponent<Collider2D>().enabled = false;
            _bigBall.GetComponent<AnimationNode>().AnimateScale((Vector3)new Vector2(10, 10), .2f);
            _bigBall.GetComponent<AnimationNode>().AnimateColor(Color.black, .2f);
            _bigBall.GetRigidbody().isKinematic = true;
            Expolode(_bigBall.transform.position);

            //フィールド削除
            fieldBottom.SetObjectActive(false);
            fieldRight.SetObjectActive(false);
            fieldLeft.SetObjectActive(false);
        });

        // Undoes the blast: it stops the animations, restores collider, color, physics and unit
        // scale on the big ball, shows the check_target object again, restores the fields and
        // calls IgnoreChildlenCollisions with false.
        RegisterResetDelegate(() => {
            _bigBall.GetComponent<AnimationNode>().ClearAnimation();
            _bigBall.GetComponent<Collider2D>().enabled = true;
            _bigBall.GetComponent<SpriteRenderer>().color = Color.white;
            _bigBall.GetRigidbody().isKinematic = false;
            _bigBall.transform.localScale = Vector2.one;

            //全ての質問アイテムを再度出す
            GameObject _element = GameObject.FindGameObjectWithTag("check_target");
            _element.SetObjectActive(true);

            fieldBottom.SetObjectActive(true);
            fieldRight.SetObjectActive(true);
            fieldLeft.SetObjectActive(true);

            _man.IgnoreChildlenCollisions(_ball, false);
        });
    }

    /// <summary>
    /// Pushes each question_root object directly away from root. For an object 3 right and 4 up
    /// with mass 2, the angle has cos 0.6 and sin 0.8, giving a force of (1200, 1600). Because the
    /// force is scaled by mass, every object gets the same acceleration, 1000 per frame step under
    /// the default force mode. An object exactly at root gets Atan2(0,0) = 0 and is pushed along
    /// +x.
    /// </summary>
    private void Expolode(Vector2 root) {
        var _bomb = GameObject.FindGameObjectsWithTag("question_root");
        foreach(var _v in _bomb) {
            Rigidbody2D rigid = _v.GetRigidbody();
            float _rad = Mathf.Atan2(_v.transform.position.y - root.y, _v.transform.position.x - root.x);
            Vector2 force = new Vector2( Mathf.Cos(_rad) * 1000 * rigid.mass,  Mathf.Sin(_rad) * 1000 * rigid.mass );
            rigid.AddForce(force);
        }
    }

    // Update is called once per frame
    protected override void Update () {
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

    /// <summary>
    /// Brings the fields back whenever this component is disabled, so leaving the question
    /// mid-blast doesn't leave them hidden.
    /// </summary>
    private void OnDisable() {
        fieldBottom.SetObjectActive(true);
        fieldRight.SetObjectActive(true);
        fieldLeft.SetObjectActive(true);
    }
}
