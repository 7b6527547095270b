/*
 * Sets up the staff-roll stage: it hides the field bottom and text area and turns each
 * check_target into an element falling at speed 1. An element fades out, is parked at (20,20) and
 * is marked clear after it gathers ten seconds in clear_target areas, leaves one below y -5, or
 * lands on a lower untagged object. The element named end instead stops at y 0, slides to the
 * origin and calls GameClear. Each element's reset action is registered and also run once at
 * setup.
 */
using System;
using UnityEngine;

public class StaffrollController : MonoBehaviour
{
    private const string COLLISION = "Question621_Collision";
    private GameObject mFieldBottom;

	// Use this for initialization
	void Start ()
	{
        GameObject _basis = GameObject.FindGameObjectWithTag("quest_main");
        QuestionJudgeManager _manager = _basis.AddComponent<QuestionJudgeManager>();
        _manager.Init(_basis);
        QuestionBase _question = _basis.GetComponent<QuestionBase>();

        // Moves the text area far from the play area instead of disabling it.
        GameObject.Find("TextArea").transform.localPosition = new Vector2 (999, 999);
        Collider2D _topTarget = GameObject.Find ("TopWall").GetComponent<Collider2D> ();
		mFieldBottom = GameObject.FindGameObjectWithTag ("field_bottom");
		// The field bottom is hidden and made passable here, and OnDisable turns both back on.
		mFieldBottom.GetComponent<SpriteRenderer> ().enabled = false;
		mFieldBottom.GetComponent<Collider2D> ().enabled = false;

        GameObject[] _targetList = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < _targetList.Length; i++)
        {
            QuestionElement _element = QuestionElement.Create(_targetList[i]);
            _element.AllDeleteColliderEvents();
            Rigidbody2D _body = ExtendUtil.GetRigidbody(_targetList[i]);
            float _tick = 0;
            float _power = 1;
            // With _power 1 this is 10, the seconds of counting needed before an element fades.
            float _time = (int)Mathf.Abs((10 / _power));
            bool _isCount = false;
            bool _isEnd = false;
            AnimationNode _anim = _targetList[i].AddComponent<AnimationNode>();
            _element.AddOnHitAction((Collider2D pCollider) =>
            {
                if (!pCollider.gameObject.tag.Equals("clear_target"))
                    return;
                _isCount = true;
            },(Collider2D pCollider) =>
            {
                if (!pCollider.gameObject.tag.Equals("clear_target"))
                    return;

                // Leaving the area below y -5 sets _tick past _time with _isCount still true, so
                // the next counted update fades the element.
                if (_element.gameObject.transform.position.y <= -5)
                {
                    _tick = _time + 1;
                }else{
                    _isCount = false;
                }
            });

            _element.AddOnHitAction((Collision2D pCollision) =>
            {
                GameObject _col = pCollision.gameObject;
                // Only contact with an untagged object positioned lower counts. It starts counting
                // with _tick already past _time, so the element fades at once.
                bool _isBottom = _col.transform.position.y < _element.transform.position.y;
                if (_col.tag.Equals("Untagged")){
                    if (_isBottom){
                        _isCount = true;
                        _tick = _time + 1;
                    }
                }
                    
            });
            Vector3 _positionLog = _element.gameObject.transform.position;
            Vector3 _eulerAngleLog = _element.gameObject.transform.eulerAngles;
            Action _m = ()=>
            {
                _tick = 0;
                _isCount = false;
                _isEnd = false;
                _element.gameObject.transform.position = _positionLog;
                _element.gameObject.transform.eulerAngles = _eulerAngleLog;
                _element.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
                _topTarget.enabled = false;
                _anim.ClearAnimation();
                _body.isKinematic = false;
                _body.velocity = Vector2.zero;
                _body.angularVelocity = 0;
                // After the velocities are zeroed, the body starts moving straight down at _power
                // units per second.
                _body.velocity = new Vector2(0, -_power);
            };
            _element.AddOnUpdateDelegate(pValue =>
            {
                if (!_isCount)
                    return;
                
                if (_element.gameObject.name.Equals("end"))
                {
                    Vector3 _position = _element.gameObject.transform.position;
                    // _isEnd keeps the clear sequence from starting twice before a reset.
                    if (_position.y <= 0 && !_isEnd)
                    {
                        _isEnd = true;
                        _body.isKinematic = true;
                        AnimationNode _mAnimation = _body.gameObject.GetComponent<AnimationNode>();
                        // The end element becomes a solid collider while it settles, and the
                        // registered reset delegate makes it a trigger again.
                        _element.gameObject.GetComponent<Collider2D>().isTrigger = false;
                        _question.RegisterResetDelegate(()=>{
                            _element.gameObject.GetComponent<Collider2D>().isTrigger = true;
                        });
                        _mAnimation.AnimateRotation(Vector3.zero, 0.3f);
                        _mAnimation.AnimatePosition(Vector3.zero, 0.3f, () =>
                        {
                            _question.GameClear();
                        });
                    }
                    else if (_topTarget.enabled == false && _position.y <= 3.0f)
                    {
                        // The top wall turns on once the end element falls to y 3 or lower, and
                        // the reset action turns it off.
                        _topTarget.enabled = true;
                    }

                }
                else if (_tick >= _time)
                {
                    _isCount = false;
                    _element.gameObject.GetComponent<Collider2D>().enabled = false;
                    _anim.AnimateColor(new Color (1,1,1,0), 1.0f, () =>
                    {
                        _body.transform.position = new Vector2(20, 20);
                        _body.isKinematic = true;
                        _element.IsClear = true;
                    });
                }
                // _tick grows only while counting and is not zeroed when counting stops, so time
                // from several clear_target contacts adds up.
                _tick += Time.deltaTime;
            });
            _question.RegisterResetDelegate(_m);
            _m();
        }
	}

    private void OnDisable()
    {
        // mFieldBottom is null if Start has not run, so there is nothing to restore.
        if (mFieldBottom == null)
        {
            return;
        }
        mFieldBottom.GetComponent<SpriteRenderer>().enabled = true;
        mFieldBottom.GetComponent<Collider2D>().enabled = true;
    }


}
