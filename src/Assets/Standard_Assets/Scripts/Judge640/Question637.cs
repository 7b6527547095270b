/*
 * Runs a melt-then-light puzzle using captured locals instead of fields. While the check_target
 * object overlaps the left_check_target pool, each update fades the pool, and after 120 such
 * updates the pool is hidden and marked melted. The check_target object hides itself when it
 * touches a right_check_target object, or a quest_item object once the pool has melted. A separate
 * collision clear check shows the ClearFire sprite on clear, and a reset delegate restores the
 * counters and visibility.
 */
using UnityEngine;

/// <summary>
/// Question637 : ステだんだん
/// 氷を灯すため、溶かして着火する
/// 火は標準サイズ
/// </summary>
public class Question637 : QuestionBase
{
    private const string COLLISION = "Question637_Collision";

    public Question637() : base(){}

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        GameObject _pool = GameObject.FindGameObjectWithTag("left_check_target");
        GameObject _lighter = GameObject.FindGameObjectWithTag("check_target");
        GameObject _haikei = GameObject.FindGameObjectWithTag("clear_target");

        // The clear element reacts to trigger entry; its only extra work is revealing the object
        // named ClearFire, which must exist in the scene with a SpriteRenderer.
        QuestionElement _clearElement = _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
        _clearElement.AddOnClearAction(delegate(GameObject pObject) {

            GameObject.Find("ClearFire").GetComponent<SpriteRenderer>().enabled = true;

        });

        EventTarget _trigger = _pool.AddComponent<EventTarget>();
        SpriteRenderer _poolRenderer = _pool.GetComponent<SpriteRenderer>();

        // _count counts updates spent inside the pool and _max is how many are needed to melt it;
        // _isIn and _isMelt are shared by the pool, the check_target object and the reset
        // delegate.
        int _count = 0;
        int _max = 120;
        bool _isIn = false;
        bool _isMelt = false;

        // The first callback marks the check_target object as inside the pool and the second marks
        // it as out, so the fade only advances while it stays in contact; other tags are ignored.
        _trigger.AddOnHitAction(
            delegate(Collider2D pCollider) {
                if ( !pCollider.gameObject.tag.Equals( "check_target" ) ) return;
                _isIn = true;
            }
            , delegate(Collider2D pCollider) {
                if ( !pCollider.gameObject.tag.Equals( "check_target" ) ) return;
                _isIn = false;
            });

        _trigger.AddOnUpdateDelegate(delegate(int pValue) {

            // Progress stops while the object is outside and resumes from the same _count when it
            // re-enters.
            if ( !_isIn ) return;

            Color _color = _poolRenderer.color;
            // Alpha is computed before the increment, so the first update shows 1.0 and at _count
            // 60 the pool is at 1 - 60/120 = 0.5.
            _color.a = 1.0f - _count / (float)_max;
            _poolRenderer.color = _color;

            _count++;

            // Reaching 120 clears _isIn and disables the pool collider, so no further exit or
            // enter events arrive and the counter stops at 120.
            if (_count == _max)
            {
                _isIn = false;
                _isMelt = true;
                _poolRenderer.enabled = false;
                _pool.GetComponent<Collider2D>().enabled = false;
            }

        });

        EventTarget _lighterEventTarget = _lighter.AddComponent<EventTarget>();
        _lighterEventTarget.AddOnHitAction(delegate(Collider2D pCollider)
            {
                bool _isStick = pCollider.gameObject.tag.Equals("quest_item");
                bool _isPool = pCollider.gameObject.tag.Equals("right_check_target");
                Debug.Log(pCollider.gameObject.tag);

                // Objects with neither tag are ignored, and a quest_item hit does nothing until
                // the pool has melted; a right_check_target hit needs no melt.
                if( !_isStick && !_isPool ) return;
                if(_isStick && !_isMelt) return;

                _lighter.GetComponent<SpriteRenderer>().enabled = false;
                _lighter.GetComponent<Collider2D>().enabled = false;
            }
        );

		// Color.white puts the pool's alpha back to 1, undoing the fade; all flags and the counter
		// return to their starting values so the melt can be repeated.
		RegisterResetDelegate(delegate {

			_count = 0;
			_isIn = false;
			_isMelt = false;
			_poolRenderer.enabled = true;
			_pool.GetComponent<Collider2D>().enabled = true;
			_poolRenderer.color = Color.white;
			_lighter.GetComponent<SpriteRenderer>().enabled = true;
			_lighter.GetComponent<Collider2D>().enabled = true;

		});
    }

    /// <summary>
    /// Updates the frame.
    /// </summary>

    protected override void Update()
    {

        base.Update();
    }

    /// <summary>
    /// Returns the inherited m_GameClear flag; nothing in this class sets it.
    /// </summary>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
