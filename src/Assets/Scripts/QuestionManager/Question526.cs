/*
 * Runs a three-stage question in zero gravity. Each check_target object that touches the
 * clear_target object is pulled to the origin while it shrinks and spins. When a stage's hit quota
 * is met (16, then 14, then 14), a fade overlay covers the visible card and swaps it for the next
 * one. After the third swap the element is marked clear. The hit, update and reset lambdas share
 * their state through captured local variables, and a count of running animations keeps input
 * locked until every animation has finished.
 */
using UnityEngine;

public class Question526 : QuestionBase {

	private const string COLLISION = "Question526_Collision";
    private GameObject _gameLayer;
	public Question526( ) {

	}

	protected override void Start( ) {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        base.Start(); 

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        // _state indexes _requireCounts and selects the current card (card_kanu_0 to card_kanu_3),
        // while _counter counts the hits accepted in the current stage.
        int _state = 0;
        int[] _requireCounts = new int[]{16, 14, 14};
        int _counter = 0;
        // _isAnimate is true during a card transition, so hits in that time are ignored;
        // _animationCounter counts the animations still running.
        bool _isAnimate = false;
        int _animationCounter = 0;
        bool _touchEnable = true;

	    GameObject _globe = GameObject.FindGameObjectWithTag ("clear_target");

        GameObject[] _checkCollider = GameObject.FindGameObjectsWithTag("check_target");
        _gameLayer = GameObject.FindGameObjectWithTag("game");
        // Result is moved to (0, -2) for this question, and OnDisable puts it back at the origin.
        _gameLayer.transform.FindChild("Result").position = new Vector2(0f, -2f);
        for(int i = 0; i< _checkCollider.Length; i++)
        {
            // Each target gets an AnimationNode so the hit handler can animate it, and its scale
            // starts at one, the same value the reset restores.
            _checkCollider[i].AddComponent<AnimationNode>();
            _checkCollider[i].transform.localScale = Vector2.one;
        }
        QuestionElement _element = QuestionElement.Create(_globe);
        //フィールドとクリアーオブジェクトのcollisionイベントをすべて削除
        _element.AllDeleteColliderEvents();

        _element.AddOnHitAction((Collider2D pCollider) =>{
            GameObject _hitObject = pCollider.gameObject;
            //削除
            if(_hitObject.tag.Equals("check_target") && !_isAnimate)
            {
                // Turning off the collider and making the body kinematic stop the object from
                // hitting again and from being moved by physics while it animates toward the
                // origin.
                _hitObject.GetComponent<Collider2D>().enabled = false;
                ExtendUtil.GetRigidbody(_hitObject).isKinematic = true;
                // Each shrink animation adds one to the running count, and its completion callback
                // takes it away again.
                _animationCounter++;
                AnimationNode node = _hitObject.GetComponent<AnimationNode>();
                node.AnimatePosition(Vector2.zero, 0.5f);
                node.AnimateScale(Vector2.zero, 0.5f);
                node.AnimateRotation(new Vector3(0f, 0f, 360f), 0.5f, ()=>
                {
                    _animationCounter--;
                });
                _counter++;
                // Example: in stage 0 the 16th accepted hit makes _counter equal 16, so the card
                // transition starts and _counter returns to 0 for the next stage.
                if(_requireCounts[_state] == _counter)
                {
                    // The transition counts as one more running animation, and _isAnimate blocks
                    // further hits until it ends.
                    _animationCounter++;
                    _isAnimate = true;
                    _counter = 0;
                    Transform _root = GameObject.Find("KannuCard").transform;
                    GameObject _card1 = _root.FindChild("card_kanu_" + _state).gameObject;
                    Vector2 _scale = _card1.transform.localScale; 
                    AnimationNode _animation = _card1.GetComponent<AnimationNode>();
                    _animation.AnimateScale(new Vector2(_scale.x * 1.5f, _scale.y * 1.5f), 0.45f);
                    GameObject _fade = _root.FindChild("fade_" + _state).gameObject;
                    SpriteRenderer _renderer = _fade.GetComponent<SpriteRenderer>();
                    _fade.SetActive(true);
                    Vector2 _fadeScale = _fade.transform.localScale;
                    // In the first two stages the fade starts at two thirds of its scale and grows
                    // back, so a scale of 3 starts at 2 and animates to 3; in the last stage it
                    // only fades.
                    if(_state < 2)
                    {
                        _fade.transform.localScale = new Vector2(_fadeScale.x /1.5f , _fadeScale.y / 1.5f);
                        _fade.GetComponent<AnimationNode>().AnimateScale(_fadeScale, 0.5f);
                    }

                    // The fade starts transparent and fades to opaque white, and only then are the
                    // current and next cards swapped, so the swap happens out of sight.
                    _renderer.color = new Color(1,1,1,0);
                    _fade.GetComponent<AnimationNode>().AnimateColor(Color.white, 0.5f, ()=>{
                        GameObject _objNow = _root.FindChild("card_kanu_" + _state).gameObject;
                        GameObject _objNext = _root.FindChild("card_kanu_" + (_state + 1)).gameObject;
                        _objNow.SetActive(false);
                        _objNext.SetActive(true);
                        // Fading out restores the fade's scale, hides it, advances the stage and
                        // releases the transition's count; when _state reaches 3 the element is
                        // flagged clear.
                        _fade.GetComponent<AnimationNode>().AnimateColor(new Color(1f,1f,1f,0f), 0.5f, ()=>{
                            _fade.transform.localScale = _fadeScale;
                            _fade.SetActive(false);
                            _isAnimate = false;
                            _state++;
                            _animationCounter--;
                            if(_state == 3)
                            {
                                _element.IsClear = true;
                            }
                        });
                    }); 
                }
            }
        });

        // Each update turns the input manager's invalid mode on while any animation runs and off
        // once the count is zero, calling it only when that state changes.
        _element.AddOnUpdateDelegate((int pValue)=>{
            Debug.Log(_animationCounter);
            if(_touchEnable && _animationCounter > 0)
            {
                _touchEnable = false;
                SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
            }else if(!_touchEnable && _animationCounter == 0)
            {
                _touchEnable = true;
                SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
            }
        });

        judgeManager.AddElement(_element);
        // Reset returns each target to its local origin at scale one, turns its collider and
        // physics back on, clears the stage counters and shows only card_kanu_0.
        RegisterResetDelegate(()=>{

            for(int i =0;i< _checkCollider.Length; i++)
            {
                _checkCollider[i].transform.localScale = Vector2.one;
                _checkCollider[i].transform.localEulerAngles = Vector2.zero;
                _checkCollider[i].transform.localPosition = Vector2.zero;
                Rigidbody2D _rigid = ExtendUtil.GetRigidbody(_checkCollider[i]);
                _checkCollider[i].GetComponent<Collider2D>().enabled = true;
                _rigid.isKinematic = false;
            }
            _state = 0;
            _counter = 0;
            _isAnimate = false;
            Transform _root = GameObject.Find("KannuCard").transform;
            for(int i = 0; i< 4; i++)
            {
                GameObject _cardObject = _root.FindChild("card_kanu_" + i).gameObject;
                // Cards 0 to 2 go back to 0.6 scale, undoing the 1.5 growth applied during
                // transitions, and the last card uses scale 1.
                if(i < 3)
                {
                    _cardObject.transform.localScale = new Vector2(0.6f, 0.6f);
                }else
                {
                    _cardObject.transform.localScale = new Vector2(1f, 1f);
                }
                _cardObject.SetActive(i == 0);
            }
        });
	}

	protected override void Update( ) {
		base.Update ();
	}

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    private void OnDisable()
    {
        // Undoes the Result move made in Start.
        _gameLayer.transform.FindChild("Result").position = Vector2.zero;
    }
}
